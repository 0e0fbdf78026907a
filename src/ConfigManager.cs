/// <summary>
/// Keeps the player's save as one XML document in static state. On first access it loads the save
/// from an encrypted file under persistentDataPath and checks it against an MD5 kept in
/// PlayerPrefs. When that fails it falls back to a plain-XML copy in PlayerPrefs or to a server
/// download, and it upgrades older saves step by step against the bundled default document. Game
/// code reads values through the Get*FormConfig helpers, which take the first attribute of a named
/// child of the root, and the Save* methods copy live state back into those same nodes.
/// SaveConfigDocument fills the document and SaveConfigDocumentToDisk writes it out together with
/// the hash that the next load compares. The class also parses the read-only game tables (skills,
/// flowers, sign-in, lottery and others) from config assets.
/// </summary>
public class ConfigManager : Regist {
	
	/// <summary>
	/// Backing field for ConfigRootNode; holds the cached root element of whichever document was
	/// live when it was first resolved.
	/// </summary>
	public static System.Xml.XmlNode configRootNode;
	/// <summary>
	/// Backing field for ConfigDocument. It stays null when LoadConfigDocument returns early with
	/// no usable save, until Update or RecoveConfigDocument assigns a document.
	/// </summary>
	public static System.Xml.XmlDocument configDocument;
	/// <summary>
	/// False means a request for the save by serial number is still owed. Update sends it once
	/// HttpManager.SerialNumber differs from PlayerConfigLabel.DefaultSerialNumber, and sets this
	/// back to true first, so only one such request goes out.
	/// </summary>
	public static bool SerialNumberRequestFlag = true;
	/// <summary>
	/// Bundled default save, reloaded from the PlayerConfig asset by LoadConfigDocument and
	/// RecoveConfigDocument. The ToVersion steps import nodes from it, and some branches make it
	/// the live document itself, so later edits through ConfigRootNode then change this very
	/// object.
	/// </summary>
	public static System.Xml.XmlDocument DefaultConfigDocument = new System.Xml.XmlDocument();
	/// <summary>
	/// Seconds added up by Update from Time.deltaTime while PlayerDocumentDamageFlag is set,
	/// compared against MaxUrlWaitTime.
	/// </summary>
	public static float UrlTimer = 0;

    /// <summary>
    /// Sentinel version written by ResetConfigDocument. When LoadConfigDocument reads this version
    /// from the file, it takes the bundled default and increments ReplayVersion instead of
    /// upgrading.
    /// </summary>
    public static int ConfigReplayVersion = -1000;
	/// <summary>
	/// When the hash stored under Lib.ConfigPrefs equals this value, LoadConfigDocument skips the
	/// MD5 comparison and takes the file as it is.
	/// </summary>
	private static string UnvalidConfigMD5 = string.Empty;
	/// <summary>
	/// Amount that ToVersion7 gives each flower already listed in FlowerList when it creates
	/// FlowerAmtList.
	/// </summary>
	private static int DefaultFlowerAmt = 1;
	/// <summary>
	/// Seconds Update waits while PlayerDocumentDamageFlag is set before it stops waiting for a
	/// download and loads the bundled default. This is an instance field, unlike the static state
	/// around it.
	/// </summary>
	private float MaxUrlWaitTime = 10;
	/// <summary>
	/// Starting value that ToVersion9 writes into the six achievement counters it adds.
	/// </summary>
	private static int DefaultAchieveValue = 0;
	/// <summary>
	/// Set when neither a readable file nor a PlayerPrefs copy gives a save. While it is true,
	/// Update counts toward the timeout and RecoveConfigDocument accepts server responses.
	/// Whichever of them resolves the save first clears it.
	/// </summary>
	public static bool PlayerDocumentDamageFlag = false;
	
	/// <summary>
	/// Lazily selects PlayerConfigLabel.RootNode from ConfigDocument, so the first read also
	/// triggers LoadConfigDocument. The cached node is re-resolved only while it is null; the
	/// ConfigDocument setter and the assignments to configDocument in this class do not reset it.
	/// </summary>
	public static System.Xml.XmlNode ConfigRootNode
	{
		get
		{
			if(configRootNode == null)
			{
				configRootNode = ConfigDocument.SelectSingleNode(PlayerConfigLabel.RootNode);
			}
			return configRootNode;
		}
		set
		{
			configRootNode = value;
		}
	}
	/// <summary>
	/// The first read runs LoadConfigDocument. If that load ends without assigning configDocument,
	/// the getter returns null, and the next read tries the whole load again.
	/// </summary>
	public static System.Xml.XmlDocument ConfigDocument
	{
		get
		{
			if(configDocument == null)
			{
				LoadConfigDocument();
			}
			return configDocument;
		}
		set
		{
			configDocument = value;
		}
	}
	public static string configPath;
	/// <summary>
	/// Built once from persistentDataPath and ResourceLabel.PlayerConfigXml. The same path is read
	/// at startup and rewritten by SaveConfigDocumentToDisk and by the branch that meets a save
	/// without a Version node.
	/// </summary>
	public static string ConfigPath
	{
		get
		{
			if(string.IsNullOrEmpty(configPath))
			{ 
				configPath = string.Format("{0}/{1}",UnityEngine.Application.persistentDataPath,ResourceLabel.PlayerConfigXml);
			}
			return configPath;
		}
	}
	
	/// <summary>
	/// Chooses the live save. It reads the file and decrypts it; on an exception it falls back to
	/// the PlayerPrefs copy. It then compares the save's Version with the bundled default's: the
	/// replay sentinel selects the default, an older save is hash-checked and upgraded, a newer one
	/// is taken as it is, and an equal one is only hash-checked. A missing file means the
	/// PlayerPrefs copy is upgraded. If nothing usable exists, the flags are set for the recovery
	/// run by Update and RecoveConfigDocument.
	/// </summary>
	private static void LoadConfigDocument()
	{
		System.Xml.XmlDocument nativeDoc = new System.Xml.XmlDocument();
		// With no resolver, LoadXml does not fetch external resources, such as a DTD, that the
		// file might reference.
		nativeDoc.XmlResolver = null;
		if(System.IO.File.Exists(ConfigPath))
		{ 
			// Any exception from reading, parsing or Auxiliary.DecryptXml lands in the catch
			// below, which treats the file as unreadable.
			try
			{
				System.IO.StreamReader reader = new System.IO.StreamReader(ConfigPath);
				nativeDoc.LoadXml(reader.ReadToEnd());
				reader.Close();
				
				Auxiliary.DecryptXml(nativeDoc);
			}
			catch (System.Exception) 
			{
				// SaveConfigDocumentToDisk stores this PlayerPrefs copy as plain XML before
				// encrypting, so it is loaded below without decryption.
				string temp = PlayerPrefManager.GetStr("Player_Config", null);
				if(temp == null) 
				{
					UnityEngine.Debug.LogWarning("Download Archive : MD5 doesn't match");
					// The damage flag starts Update's timeout and lets RecoveConfigDocument act.
					// The false serial flag makes Update request the save by serial number.
					// configDocument is left null.
					PlayerDocumentDamageFlag = true;
					SerialNumberRequestFlag = false;
					return;
				}
				else
				{
					UnityEngine.Debug.LogWarning("Recover Archive From PlayerPref : MD5 doesn't match");
					// The recovered copy then goes through the version handling below like a file
					// save, except that the hash checks there hash the file on disk, not this XML.
					nativeDoc.LoadXml(temp);
				}
			}

			// The default is loaded even for a valid file, because its Version is the upgrade
			// target and its nodes are copied in by the ToVersion steps.
			UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.PlayerConfig,Folder.Default);
			DefaultConfigDocument.LoadXml(textAsset.text);

			// Versions are kept as the first attribute of the Version node. This throws if the
			// bundled asset lacks that node or attribute.
			int defaultVersion = int.Parse((DefaultConfigDocument.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0]).Value);
			System.Xml.XmlNode versionNode = nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version);
			
			// A save without a Version node is dropped: the file is overwritten with the default's
			// plain XML and the default document becomes live. No hash is written here.
			if(versionNode == null)
			{ 
				System.IO.StreamWriter writer = new System.IO.StreamWriter(ConfigPath);
				writer.Write(DefaultConfigDocument.OuterXml);
				writer.Close();
				configDocument = DefaultConfigDocument;
			}
			else
			{
				int nativeVersion = int.Parse(versionNode.Attributes[0].Value);
				// ResetConfigDocument stamps this sentinel, so this branch runs on the launch
				// after a reset. It skips the hash check and keeps nothing from the old save
				// except its replay count.
				if(nativeVersion == ConfigReplayVersion)
				{
					configDocument = DefaultConfigDocument;
					// Example: a stored ReplayVersion of 2 is written back as 3. configDocument is
					// assigned first, so the write through ConfigRootNode lands in the default
					// document whenever the root node was not yet cached.
					int recordReplayVersion = int.Parse(nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.ReplayVersion).Attributes[0].Value);
					SaveIntToConfig(PlayerConfigLabel.ReplayVersion,recordReplayVersion+1);
				}
				else if(nativeVersion < defaultVersion)
				{
					System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
					byte[] result;
					// Saves at version 4 or below are hashed over the UTF-8 bytes of the parsed
					// document's OuterXml. Later ones are hashed over the raw file bytes, which is
					// what SaveConfigDocumentToDisk stores after writing.
					if(nativeVersion <= 4)
					{
						result = System.Text.Encoding.UTF8.GetBytes(nativeDoc.OuterXml);
					}
					else
					{
						result = System.IO.File.ReadAllBytes(ConfigPath);
					}
					// The mismatch path runs only when a stored hash exists, differs from
					// UnvalidConfigMD5 and differs from the computed hash. Auxiliary.ToString
					// turns the hash bytes into the stored text form.
					if(UnityEngine.PlayerPrefs.GetString(Lib.ConfigPrefs) != UnvalidConfigMD5 && UnityEngine.PlayerPrefs.GetString(Lib.ConfigPrefs) != Auxiliary.ToString(md5.ComputeHash(result)))
					{
						string temp = PlayerPrefManager.GetStr("Player_Config", null);
						if(temp == null) 
						{
							UnityEngine.Debug.LogWarning("Download Archive : MD5 doesn't match");
							PlayerDocumentDamageFlag = true;
							SerialNumberRequestFlag = false;
							return;
						}
						else
						{
							UnityEngine.Debug.LogWarning("Recover Archive From PlayerPref : MD5 doesn't match");
							nativeDoc.LoadXml(temp);
							// The PlayerPrefs copy is upgraded from nativeVersion, the version
							// read from the file, not from the copy's own Version node.
							configDocument = UpdateConfigDocument(nativeVersion,nativeDoc,DefaultConfigDocument);
							return;
						}
					}
					// The upgrade edits nativeDoc in place and returns it. Example: with a file at
					// version 40 and a default at 45, the steps for 41 through 45 run and the
					// Version attribute ends at 45.
					configDocument = UpdateConfigDocument(nativeVersion,nativeDoc,DefaultConfigDocument);
				}
				else if(nativeVersion > defaultVersion)
				{
					// A save newer than the bundled default is used without any hash check or
					// upgrade.
					configDocument = nativeDoc;
				}
				else
				{
					// Same version as the default: only the raw file bytes are hashed, matching
					// what SaveConfigDocumentToDisk stored.
					System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
					byte[] result = System.IO.File.ReadAllBytes(ConfigPath);
					if(UnityEngine.PlayerPrefs.GetString(Lib.ConfigPrefs) != UnvalidConfigMD5 && UnityEngine.PlayerPrefs.GetString(Lib.ConfigPrefs) != Auxiliary.ToString(md5.ComputeHash(result)))
					{
						string temp = PlayerPrefManager.GetStr("Player_Config", null);
						if(temp == null) 
						{
							UnityEngine.Debug.LogWarning("Download Archive : MD5 doesn't match");
							PlayerDocumentDamageFlag = true;
							SerialNumberRequestFlag = false;
							return;
						}
						else
						{
							UnityEngine.Debug.LogWarning("Recover Archive From PlayerPref : MD5 doesn't match");
							nativeDoc.LoadXml(temp);
						}
					}
					// Either the file save or the PlayerPrefs copy that replaced it becomes live,
					// with no upgrade because the versions already match.
					configDocument = nativeDoc;
				}
			}
		}
		else
		{
			// The file is absent: the default is loaded here because the recovered copy, if any,
			// is upgraded against it.
			UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.PlayerConfig,Folder.Default);
			DefaultConfigDocument.LoadXml(textAsset.text);
			string temp = PlayerPrefManager.GetStr("Player_Config", null);
			if(temp == null) 
			{ 
				UnityEngine.Debug.LogWarning("Download Archive");
				PlayerDocumentDamageFlag = true;
				SerialNumberRequestFlag = false;
				return;
			}
			else
			{
				UnityEngine.Debug.LogWarning("Recover Archive From PlayerPref : file doesn't exist");
				nativeDoc.LoadXml(temp);
				// The version comes from the recovered copy itself. The upgrade is always called,
				// and a copy already at or above the highest step passes through unchanged.
				System.Xml.XmlNode versionNode = nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version);
				int nativeVersion = int.Parse(versionNode.Attributes[0].Value);
				configDocument = UpdateConfigDocument(nativeVersion,nativeDoc,DefaultConfigDocument);
			}
		}
	}
	
	/// <summary>
	/// Drives the recovery while no save is usable. It adds up frame time toward the give-up
	/// timeout and sends the request by serial number once a serial number is known.
	/// </summary>
	public void Update() 
	{
		if(PlayerDocumentDamageFlag)
		{
			// Time.deltaTime is seconds per frame, so MaxUrlWaitTime of 10 is about ten seconds of
			// waiting.
			UrlTimer+=UnityEngine.Time.deltaTime;
			if(UrlTimer >= MaxUrlWaitTime)
			{
				// Clearing the flag first makes any later RecoveConfigDocument response return at
				// once. The live save becomes a fresh parse of the bundled asset, a separate
				// object from DefaultConfigDocument.
				PlayerDocumentDamageFlag = false;
				UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.PlayerConfig,Folder.Default);
				configDocument = new System.Xml.XmlDocument();
				configDocument.LoadXml(textAsset.text);
				return;
			}
		}

		// Only the serial-number request is started here. The ID request comes later from
		// RecoveConfigDocument when the server response has no save.
		if(SerialNumberRequestFlag == false && HttpManager.SerialNumber != PlayerConfigLabel.DefaultSerialNumber)
		{
			SerialNumberRequestFlag = true;
			// RecoveConfigDocument is the callback, so the response is handled there.
			HttpManager.GetConfigBySerialNumber(HttpManager.SerialNumber,RecoveConfigDocument);
		}
	}
	
	/// <summary>
	/// If the base InitAtOnce returns true, this returns true without touching enabled. Otherwise
	/// it sets enabled, so that Update starts running, and returns false.
	/// </summary>
	public override bool InitAtOnce()
	{
		if(base.InitAtOnce()) return true;
		
		enabled = true;
		
		return false;
	}

	/// <summary>
	/// Callback for both the serial-number and the ID requests. A response holding a save under key
	/// "l" becomes the live document, upgraded if needed. A response without one triggers the ID
	/// request once and then falls back to the bundled default.
	/// </summary>
	public static void RecoveConfigDocument(LitJson.JsonData jsonData)
	{
		// Responses that arrive after the save was resolved, whether by Update's timeout or an
		// earlier response, are ignored.
		if(PlayerDocumentDamageFlag == false) return;
		
        // The default is reloaded so the version comparison and the upgrade steps below use the
        // bundled asset.
        UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.PlayerConfig,Folder.Default);
        DefaultConfigDocument.LoadXml(textAsset.text); 

		if(jsonData.Inst_Object.Keys.Contains("l"))
		{
			System.Xml.XmlDocument lastDocument = new System.Xml.XmlDocument();
			// Same precaution as in LoadConfigDocument: the downloaded XML cannot make LoadXml
			// fetch external resources.
			lastDocument.XmlResolver = null;
			lastDocument.LoadXml(jsonData["l"].ToString());

			int lastDocumentVersion = int.Parse((lastDocument.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0]).Value);
			int DefaultDocumentVersion = int.Parse((DefaultConfigDocument.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0]).Value);
			
			// The flag is cleared before the upgrade, so a second response arriving during or
			// after it is ignored.
			PlayerDocumentDamageFlag = false;
			// Only a server save no newer than the bundled default is upgraded; a newer one is used as is.
			if(lastDocumentVersion <= DefaultDocumentVersion)
			{
				// The upgrade mutates lastDocument in place, so its return value is not needed. At
				// equal versions no step runs, but the Interact_Config flag is still saved.
				UpdateConfigDocument(lastDocumentVersion,lastDocument,DefaultConfigDocument);

                PlayerPrefManager.SaveBool("Interact_Config", true);
            }
			// Assigned on both sides of the version test; configRootNode is not touched here.
			configDocument = lastDocument;
		}
        else if (IDRequestFlag == false)
        {
			if (HttpManager.ID != PlayerConfigLabel.DefaultID)
			{
				// Set before sending, so this method sends at most one ID request.
				IDRequestFlag = true;
                UnityEngine.Debug.LogWarning("DownloadByID");
                // Same callback, so the ID response re-enters this method with the damage flag
                // still set.
                HttpManager.GetConfigByID(HttpManager.ID, RecoveConfigDocument);
			}
			else
			{			
				UnityEngine.Debug.LogWarning("Use Default");
				// No ID is known, so no further request is possible. The bundled default becomes
				// live as the same object, and later edits go into DefaultConfigDocument itself.
				configDocument = DefaultConfigDocument;
				PlayerDocumentDamageFlag = false;
			} 
        }
        else
		{
			// The ID request was already sent and its response had no save either, so recovery
			// ends with the default.
			UnityEngine.Debug.LogWarning("Use Default");
			configDocument = DefaultConfigDocument;
			PlayerDocumentDamageFlag = false;
		}
	}

	/// <summary>
	/// Set once RecoveConfigDocument has sent the request by ID; it keeps that request from
	/// repeating.
	/// </summary>
	public static bool IDRequestFlag = false;
	
	/// <summary>
	/// Rebuilds the SkillList node from Manager.SkillList. It writes one Skill element per entry
	/// whose SkillType is Skill, Pack, Ability or BigSkill; entries of any other type are left out.
	/// </summary>
	public static void SaveSkillList()
	{
		// Skipped during the new-player tutorial or before Manager.Inited, so the stored list is
		// not cleared in those states.
		if(TutorialManager.NewplayerTutorial || !Manager.Inited) return;
		System.Xml.XmlNode node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList);
		// RemoveAll drops the children and also the attributes of the SkillList node itself.
		node.RemoveAll();
		
		for(int i = 0 ; i < Manager.SkillList.Count;i++)
		{
			if(Manager.SkillList[i].SkillType == SkillType.Skill)
			{	
				Skill skill =Manager.SkillList[i] as Skill;
				// node is pointed at the new child so the attributes below attach to it. It is set
				// back to the SkillList node at the end of each branch, so the next entry is
				// appended beside this one, not inside it.
				node = node.AppendChild(ConfigDocument.CreateNode(System.Xml.XmlNodeType.Element,PlayerConfigLabel.Skill,string.Empty));
				
				// Attribute order matters to readers: ID is at index 0 and Level at index 3 for
				// every type except BigSkill. GetGardenLevel depends on that order.
				System.Xml.XmlAttribute xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ID));
				xa.Value = skill.FullID;
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.SkillType));
				xa.Value = skill.SkillType.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ItemStatus));
				xa.Value = skill.ItemStatus.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.Level));
				xa.Value = skill.Level.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.CoolTimer));
				// The "0" format rounds the timer to a whole number, so fractions of the timer are
				// lost on save.
				xa.Value = skill.CoolTimer.ToString("0");
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.UseTimer));
				xa.Value = skill.UseTimer.ToString("0");
				
				node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList);
			}
			else if(Manager.SkillList[i].SkillType == SkillType.Pack)
			{
				// Pack entries store only ID, SkillType, ItemStatus and Level, with no timers.
				Pack skill =Manager.SkillList[i] as Pack;
				node = node.AppendChild(ConfigDocument.CreateNode(System.Xml.XmlNodeType.Element,PlayerConfigLabel.Skill,string.Empty));
				System.Xml.XmlAttribute xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ID));
				xa.Value = skill.FullID;
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.SkillType));
				xa.Value = skill.SkillType.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ItemStatus));
				xa.Value = skill.ItemStatus.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.Level));
				xa.Value = skill.Level.ToString();
				
				node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList);
			}
			else if(Manager.SkillList[i].SkillType == SkillType.Ability)
			{
				// Ability entries have the same four attributes as Pack, so their Level sits at
				// index 3, where GetGardenLevel reads it.
				Ability skill = Manager.SkillList[i] as Ability;
				node = node.AppendChild(ConfigDocument.CreateNode(System.Xml.XmlNodeType.Element,PlayerConfigLabel.Skill,string.Empty));
				System.Xml.XmlAttribute xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ID));
				xa.Value = skill.FullID;
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.SkillType));
				xa.Value = skill.SkillType.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ItemStatus));
				xa.Value = skill.ItemStatus.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.Level));
				xa.Value = skill.Level.ToString();
				
				node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList);
			}
			else if(Manager.SkillList[i].SkillType == SkillType.BigSkill)
			{
				// BigSkill adds BarStatus before Level, which moves Level to index 4 and the
				// timers to 5 and 6 for these entries.
				BigSkill skill = Manager.SkillList[i] as BigSkill;
				node = node.AppendChild(ConfigDocument.CreateNode(System.Xml.XmlNodeType.Element,PlayerConfigLabel.Skill,string.Empty));
				System.Xml.XmlAttribute xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ID));
				xa.Value = skill.FullID;
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.SkillType));
				xa.Value = skill.SkillType.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.ItemStatus));
				xa.Value = skill.ItemStatus.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.BarStatus));
				xa.Value = skill.BarStatus.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.Level));
				xa.Value = skill.Level.ToString();
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.CoolTimer));
				xa.Value = skill.CoolTimer.ToString("0");
				xa = node.Attributes.Append(ConfigDocument.CreateAttribute(PlayerConfigLabel.UseTimer));
				xa.Value = skill.UseTimer.ToString("0");
				
				node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList);
			}	
		}
	}
	
	/// <summary>
	/// Writes the bought clothing IDs and the current outfit into the DressList and DressData
	/// nodes.
	/// </summary>
	public static void SaveDress()
	{
		System.Xml.XmlNode node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.DressList);
		// The list is rebuilt as space-separated IDs. Example: IDs 3, 8 and 15 give "3 8 15 ", and
		// the trim leaves "3 8 15", which GetDressList parses back.
		node.Attributes[0].Value = string.Empty;
		for(int i = 0;i<PlayerManager.BoughtCloseIDs.Count;i++)
		{
			node.Attributes[0].Value += PlayerManager.BoughtCloseIDs[i]+" ";
		}
		node.Attributes[0].Value = node.Attributes[0].Value.TrimEnd(' ');
		// From here node refers to DressData.
		node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.DressData);
		for(int i = 0;i<PlayerManager.DressDatas.Count;i++)
		{
			// Written by position, so DressData must have at least PlayerManager.DressDatas.Count
			// attributes, in the slot order that GetDressData reads back.
			node.Attributes[i].Value = PlayerManager.DressDatas[i];
		}
	}
	
	/// <summary>
	/// Writes the IDs of unlocked achievements into AchieveList and the fifteen counters into fixed
	/// positions of AchieveData.
	/// </summary>
	public static void SaveAchieve()
	{
		System.Xml.XmlNode node = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveList);
		node.Attributes[0].Value = string.Empty;
		foreach(System.Collections.Generic.KeyValuePair<int,AchieveItem> achieveItem in AchieveManager.AchieveItemDictionary)
		{
			// Only items whose Lock is false are listed; GetLockAchieveIDs later parses this same
			// attribute.
			if(achieveItem.Value.Lock == false)
			node.Attributes[0].Value += achieveItem.Value.ID+" ";
		}
		
		node.Attributes[0].Value = node.Attributes[0].Value.TrimEnd(' ');
		// The positions 0 to 14 must stay aligned with GetAchieveValues, which reads them back as
		// doubles in the same order. Positions 9 to 14 exist only after ToVersion9 has added them.
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[0].Value = Manager.PlayADsAmt.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[1].Value = Manager.UseSkillAmt.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[2].Value = Manager.SignAmt.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[3].Value = Manager.ShareAmt.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[4].Value = Manager.AllElfLevel.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[5].Value = Manager.PlayMinigameAmt.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[6].Value = Manager.TotalFlowerAwardCoin.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[7].Value = Manager.TotalVisitPerson.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[8].Value = Manager.TotalSpendDiamond.ToString("0"); 
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[9].Value = Manager.CreateRoomAmt.ToString("0"); 
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[10].Value = Manager.CreateChestAmt.ToString("0"); 
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[11].Value = Manager.CreateLuckyChestAmt.ToString("0"); 
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[12].Value = Manager.CreateGuessColorChestAmt.ToString("0"); 
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[13].Value = Manager.CreateGuessNumberChestAmt.ToString("0"); 
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[14].Value = Manager.GetChestAwardAmt.ToString("0"); 
	}
	
	/// <summary>
	/// Writes each garden slot as "ID,Index" pairs separated by spaces into the first attribute of
	/// PlantList.
	/// </summary>
	public static void SavePlantList()
	{
		// Skipped while visiting or in the new-player tutorial, so the garden shown at those times
		// does not overwrite the player's own list.
		if(VisitManager.InVisit || TutorialManager.NewplayerTutorial) return;
		System.Xml.XmlAttributeCollection plantSlotAttributes = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.PlantList).Attributes;
		plantSlotAttributes[0].Value = string.Empty;
		for(int i = 0;i<GardenManager.PlantSlotList.Count;i++)
		{
			Slot plant = GardenManager.PlantSlotList[i];
			// Example: slots (12, 0) and (5, 3) give "12,0 5,3 ", trimmed below to "12,0 5,3",
			// which GetPlantList splits back into pairs.
			plantSlotAttributes[0].Value +=  plant.ID + "," + plant.Index + " "; 
		}
		plantSlotAttributes[0].Value = plantSlotAttributes[0].Value.TrimEnd(' ');
	}

	/// <summary>
	/// Copies the scalar player state, such as currency, sign-in, quit data, IDs, language and
	/// tutorial progress, into the first attribute of each named node. Each node must already
	/// exist, or the access throws.
	/// </summary>
	public static void SaveDatas()
	{
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.Coin).Attributes[0].Value = Manager.Coin.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.Diamond).Attributes[0].Value = Manager.Diamond.ToString("0");
		// Times and indexes use the default ToString, so they must be read back with a parser that
		// accepts that form.
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SignTime).Attributes[0].Value = SignManager.LastSignTime.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SignIndex).Attributes[0].Value = SignManager.SignIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SignRound).Attributes[0].Value = SignManager.SignRound.ToString();
		// The connection state is saved as an int through ToInt.
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.QuitFlag).Attributes[0].Value = HttpManager.IsConnect.ToInt().ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.QuitTime).Attributes[0].Value = HttpManager.CurrentDateTime.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.MiniTimer).Attributes[0].Value = Manager.MinigameCDTimer.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.CircleTimer).Attributes[0].Value = Manager.IncomeCircleTimer.ToString("0");
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.ID).Attributes[0].Value = HttpManager.ID;
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SerialNumber).Attributes[0].Value = HttpManager.SerialNumber;
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.Language).Attributes[0].Value = LanguageManager.CurrentLanguage.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.MiniGameIndex).Attributes[0].Value = MiniGameManager.MiniGameIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.NewplayerTutorial).Attributes[0].Value = TutorialManager.NewplayerTutorial.ToInt().ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.MemoryMinigameTutorial).Attributes[0].Value = TutorialManager.memoryMinigameTutorial.ToInt().ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.VisitTutorial).Attributes[0].Value = TutorialManager.visitTutorial.ToInt().ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.DressroomTutorial).Attributes[0].Value = TutorialManager.dressroomTutorial.ToInt().ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FashionShowTutorial).Attributes[0].Value = TutorialManager.fashionShowTutorial.ToInt().ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.ChangeMouseTutorial).Attributes[0].Value = TutorialManager.changeMouseTutorial.ToInt().ToString();
		// The tutorial counts as done when either of the two TutorialManager members is true, and
		// is written as "1" or "0".
		if(TutorialManager.findSoloMinigameTutorial || TutorialManager.FindSoloMinigameTutorial)
		{
			ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FindSoloMinigameTutorial).Attributes[0].Value = "1";
		}
		else
		{
			ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FindSoloMinigameTutorial).Attributes[0].Value = "0";
		}
		if(TutorialManager.findMissingMinigameTutorial || TutorialManager.FindMissingMinigameTutorial)
		{
			ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FindMissingMinigameTutorial).Attributes[0].Value = "1";
		}
		else
		{
			ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FindMissingMinigameTutorial).Attributes[0].Value = "0";
		}
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.TutorialPlazaRoom).Attributes[0].Value = TutorialManager.plazaRoomTutorial.ToInt().ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.NewplayerTutorialIndex).Attributes[0].Value = TutorialManager.NewplayerTutorialIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.MemoryMinigameTutorialIndex).Attributes[0].Value = TutorialManager.MemoryMinigameTutorialIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.VisitTutorialIndex).Attributes[0].Value = TutorialManager.VisitTutorialIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.DressroomIndex).Attributes[0].Value = TutorialManager.DressroomTutorialIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FindSoloMinigameTutorialIndex).Attributes[0].Value = TutorialManager.FindSoloMinigameTutorialIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FindMissingMinigameTutorialIndex).Attributes[0].Value = TutorialManager.FindMissingMinigameTutorialIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.TutorialIndexPlazaRoom).Attributes[0].Value = TutorialManager.PlazaRoomTutorialIndex.ToString();
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FashionShowTutorialIndex).Attributes[0].Value = TutorialManager.FashionShowTutorialIndex.ToString();
	}

	/// <summary>
	/// Writes the unlocked flowers as two parallel space-separated lists: IDs in FlowerList and
	/// amounts in FlowerAmtList, in the same dictionary order.
	/// </summary>
	public static void SaveFlowers()
	{
		System.Xml.XmlAttribute flowerAttribute = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FlowerList).Attributes[0];
		System.Xml.XmlAttribute flowerAmtAttribute = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FlowerAmtList).Attributes[0];
		flowerAttribute.Value = string.Empty;
		flowerAmtAttribute.Value = string.Empty;
		foreach(System.Collections.Generic.KeyValuePair<int,FlowerInfo> flowerInfo in GardenManager.GetFlowerInfoDict())
		{
			if(flowerInfo.Value.Unlock)
			{
				flowerAttribute.Value += flowerInfo.Value.ID + " ";
				// The n-th amount belongs to the n-th ID. Example: flowers 4 (amount 2) and 9
				// (amount 5) give "4 9" and "2 5".
				flowerAmtAttribute.Value += flowerInfo.Value.Amount + " ";
			}
		}
		// Trim removes spaces at both ends, leaving both attributes empty when no flower is
		// unlocked.
		flowerAttribute.Value = flowerAttribute.Value.Trim(' ');
		flowerAmtAttribute.Value = flowerAmtAttribute.Value.Trim(' ');
	}
	
	/// <summary>
	/// All Get*FormConfig helpers read the first attribute of the named child of the root. A
	/// missing node throws NullReferenceException, and text that is not a number makes int.Parse
	/// throw FormatException.
	/// </summary>
	public static int GetIntFormConfig(string node)
	{
		return int.Parse(ConfigRootNode.SelectSingleNode(node).Attributes[0].Value);
	}
	/// <summary>
	/// Read as an int and turned into a bool by ToBool, the counterpart of the ToInt used by
	/// SaveBoolToConfig.
	/// </summary>
	public static bool GetBoolFormConfig(string node)
	{
		return int.Parse(ConfigRootNode.SelectSingleNode(node).Attributes[0].Value).ToBool();
	}
	/// <summary>
	/// float.Parse uses the current culture, the same culture that SaveFloatToConfig's ToString
	/// writes with.
	/// </summary>
	public static float GetFloatFormConfig(string node)
	{
		return float.Parse(ConfigRootNode.SelectSingleNode(node).Attributes[0].Value);
	}
	public static string GetStringFormConfig(string node)
	{
		return ConfigRootNode.SelectSingleNode(node).Attributes[0].Value;
	}
	public static double GetDoubleFormConfig(string node)
	{
		return double.Parse(ConfigRootNode.SelectSingleNode(node).Attributes[0].Value);
	}
	
	/// <summary>
	/// All Save*ToConfig helpers overwrite the first attribute of an existing node; none of them
	/// creates nodes or attributes.
	/// </summary>
	public static void SaveIntToConfig(string node,int value)
	{
		ConfigRootNode.SelectSingleNode(node).Attributes[0].Value = value.ToString();
	}
	public static void SaveBoolToConfig(string node,bool value)
	{
		ConfigRootNode.SelectSingleNode(node).Attributes[0].Value = value.ToInt().ToString();
	}
	public static void SaveFloatToConfig(string node,float value)
	{
		ConfigRootNode.SelectSingleNode(node).Attributes[0].Value = value.ToString();
	}
	public static void SaveStringToConfig(string node,string value)
	{
		ConfigRootNode.SelectSingleNode(node).Attributes[0].Value = value;
	}
	
	public static void SaveDoubleToConfig(string node,double value)
	{
		ConfigRootNode.SelectSingleNode(node).Attributes[0].Value = value.ToString();
	}
	/// <summary>
	/// Splitting and the use of defaultList are handled by Auxiliary.StringToInts on the node's
	/// first attribute.
	/// </summary>
	public static System.Collections.Generic.List<int> GetIntList(char splitChar,string nodeName, System.Collections.Generic.List<int> defaultList)
	{
		return Auxiliary.StringToInts(splitChar,ConfigRootNode.SelectSingleNode(nodeName).Attributes[0].Value,defaultList);
	}
	
	public static System.Collections.Generic.List<string> GetStringList(char splitChar,string nodeName,System.Collections.Generic.List<string> defaultList)
	{
		return Auxiliary.StringToStrings(splitChar,ConfigRootNode.SelectSingleNode(nodeName).Attributes[0].Value,defaultList);
	}
	
	/// <summary>
	/// Parses the space-separated IDs that SaveDress writes, passing a fresh empty list as the
	/// default.
	/// </summary>
	public static System.Collections.Generic.List<int> GetDressList()
	{
		System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
		System.Xml.XmlAttributeCollection attributes = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.DressList).Attributes;
		return Auxiliary.StringToInts(' ',attributes[0].Value,result);
	}
	
	/// <summary>
	/// Returns eight clothing IDs in slot order: Head, Dress, Shoe, HeadWear, Top, Eye, Mouse,
	/// Wing. Each armature name on the player must be a key of CloseIDDictionary, and sleeve slots
	/// are not included.
	/// </summary>
	public static System.Collections.Generic.List<int> GetDressDataIDs(Player player)
	{
		System.Collections.Generic.List<int> dressDataIDs = new System.Collections.Generic.List<int>();
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.Head]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.Dress]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.Shoe]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.HeadWear]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.Top]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.Eye]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.Mouse]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[player.Wing]);
		
		return dressDataIDs;
	}
	/// <summary>
	/// Maps the first eight names in the same slot order. The list needs at least eight entries,
	/// and any names after the eighth, such as sleeve slots, are ignored.
	/// </summary>
	public static System.Collections.Generic.List<int> GetDressDataIDs(System.Collections.Generic.List<string> dressdataNames)
	{
		System.Collections.Generic.List<int> dressDataIDs = new System.Collections.Generic.List<int>();
		int index = 0;
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		dressDataIDs.Add(PlayerManager.CloseIDDictionary[dressdataNames[index++]]);
		
		return dressDataIDs;
	}
	
	/// <summary>
	/// Reads the int array stored under the hashed InfoLabel.Close key of a SmartFox object.
	/// </summary>
	public static System.Collections.Generic.List<int> GetDressDataIDs(Sfs2X.Entities.Data.ISFSObject parameter)
	{
		return System.Linq.Enumerable.ToList(parameter.GetIntArray(InfoLabel.Close.GetHashString()));
	}
	/// <summary>
	/// Maps each received ID to the ArmatureName of its clothing item, keeping the array's order.
	/// </summary>
	public static System.Collections.Generic.List<string> GetDressData(Sfs2X.Entities.Data.SFSObject parameter)
	{
		System.Collections.Generic.List<int> dressDataIDs = GetDressDataIDs(parameter);
		System.Collections.Generic.List<string> dressDatas = new System.Collections.Generic.List<string>();
		foreach(int id in dressDataIDs)
		{
			dressDatas.Add(PlayerManager.CloseItemDictionary[id].ArmatureName);
		}
		return dressDatas;
	}
	/// <summary>
	/// Returns twelve armature names in slot order: the eight clothing slots, then left long, left
	/// short, right long and right short sleeve. It reads the root of the live save when node is
	/// null, or the DressData under the given node otherwise.
	/// </summary>
	public static System.Collections.Generic.List<string> GetDressData(System.Xml.XmlNode node = null)
	{
		System.Xml.XmlNode playNode;
		if(node == null)
		{ 
			playNode = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.DressData);
		}
		else
		{
			playNode = node.SelectSingleNode(PlayerConfigLabel.DressData);
		}
		
		System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
		// A node with twelve attributes already holds the sleeve slots and is copied as it is.
		if(playNode != null &&  playNode.Attributes.Count == 12 )
		{
			result.Add(playNode.Attributes[0].Value);
			result.Add(playNode.Attributes[1].Value);
			result.Add(playNode.Attributes[2].Value);
			result.Add(playNode.Attributes[3].Value);
			result.Add(playNode.Attributes[4].Value);
			result.Add(playNode.Attributes[5].Value);
			result.Add(playNode.Attributes[6].Value);
			result.Add(playNode.Attributes[7].Value);
			result.Add(playNode.Attributes[8].Value);
			result.Add(playNode.Attributes[9].Value);
			result.Add(playNode.Attributes[10].Value);
			result.Add(playNode.Attributes[11].Value);
		}
        else if(playNode != null && playNode.Attributes.Count == 8)
        {
            result.Add(playNode.Attributes[0].Value);
            result.Add(playNode.Attributes[1].Value);
            result.Add(playNode.Attributes[2].Value);
            result.Add(playNode.Attributes[3].Value);
            result.Add(playNode.Attributes[4].Value);
            result.Add(playNode.Attributes[5].Value);
            result.Add(playNode.Attributes[6].Value);
            result.Add(playNode.Attributes[7].Value);
            result.AddRange(GetSleeveListByTop(playNode.Attributes[4].Value));
        }
		else
		{
            // With no usable node, one of three preset outfits is chosen with roughly equal
            // chance. Example: a roll of 0.5 fails the 0.33 test, passes 0.66 and picks the second
            // preset.
            float checkRandomDressProbability = UnityEngine.Random.Range(0, 1f);
            if (checkRandomDressProbability < 0.33f)
            {
                result.Add("脑壳1");
                result.Add("裙子1");
                result.Add("鞋子1");
                result.Add("头饰品1");
                result.Add("上衣1");
                result.Add("眼睛1");
                result.Add("嘴巴1");
                result.Add("Empty");
                result.Add("Empty");
                result.Add("短袖1左");
                result.Add("Empty");
                result.Add("短袖1右");
            }
            else if (checkRandomDressProbability < 0.66f)
            {
                result.Add("脑壳2");
                result.Add("裙子2");
                result.Add("鞋子2");
                result.Add("头饰品2");
                result.Add("上衣2");
                result.Add("眼睛2");
                result.Add("嘴巴2");
                result.Add("Empty");
                result.Add("Empty");
                result.Add("短袖2左");
                result.Add("Empty");
                result.Add("短袖2右");
            }
            else
            {
                result.Add("脑壳3");
                result.Add("裙子3");
                result.Add("鞋子3");
                result.Add("头饰品3");
                result.Add("上衣3");
                result.Add("眼睛3");
                result.Add("嘴巴3");
                result.Add("Empty");
                result.Add("Empty");
                result.Add("短袖2左");
                result.Add("Empty");
                result.Add("短袖2右");
            }
		}
		
		return result;
	}
	
	/// <summary>
	/// Parses FlowerList as space-separated IDs, in the same order as the amounts in FlowerAmtList.
	/// </summary>
	public static System.Collections.Generic.List<int> GetFlowerList()
	{
		System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
		System.Xml.XmlAttributeCollection attributes = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.FlowerList).Attributes;
		return Auxiliary.StringToInts(' ',attributes[0].Value,result);
	}
	
	/// <summary>
	/// Parses AchieveList as SaveAchieve writes it: the IDs of items whose Lock was false.
	/// </summary>
	public static System.Collections.Generic.List<int> GetLockAchieveIDs()
	{
		return Auxiliary.StringToInts(' ',GetStringFormConfig(PlayerConfigLabel.AchieveList), new System.Collections.Generic.List<int>());
	}
	/// <summary>
	/// Returns the fifteen AchieveData counters in the positions SaveAchieve uses. This throws if
	/// the node has fewer than fifteen attributes.
	/// </summary>
	public static System.Collections.Generic.List<double> GetAchieveValues()
	{
		System.Collections.Generic.List<double> result = new System.Collections.Generic.List<double>();
		
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[0].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[1].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[2].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[3].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[4].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[5].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[6].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[7].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[8].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[9].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[10].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[11].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[12].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[13].Value));
		result.Add(double.Parse(ConfigRootNode.SelectSingleNode(PlayerConfigLabel.AchieveData).Attributes[14].Value));
		
		return result;
	}
	
	/// <summary>
	/// Parses "ID,Index" pairs from PlantList. Example: "12,0 5,3" gives (12, 0) and (5, 3), and an
	/// empty attribute gives an empty list. Passing a node reads another save's root instead of the
	/// live one.
	/// </summary>
	public static System.Collections.Generic.List<KV<int,int>> GetPlantList(System.Xml.XmlNode node = null)
	{
		System.Collections.Generic.List<KV<int,int>> result = new System.Collections.Generic.List<KV<int, int>>();
		System.Xml.XmlNode playNode;
		if(node == null)
		{ 
			playNode = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.PlantList);
		}
		else
		{
			playNode = node.SelectSingleNode(PlayerConfigLabel.PlantList);
		}
		
		if(!string.IsNullOrEmpty(playNode.Attributes[0].Value))
		{
			string[] strArray = playNode.Attributes[0].Value.Split(' ');
			for(int inte = 0;inte < strArray.Length;inte++)
			{
				result.Add(new KV<int, int>(int.Parse(strArray[inte].Split(',')[0]),int.Parse(strArray[inte].Split(',')[1])));
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the live attribute collections of the Skill elements in stored order, so edits to
	/// them change the document. Attribute positions follow SaveSkillList.
	/// </summary>
	public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetSkillList(System.Xml.XmlNode node = null)
	{
		System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();
		System.Xml.XmlNodeList nodeList;
		if(node == null)
		{ 
			nodeList = ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList).ChildNodes;
		}
		else
		{
			nodeList = node.SelectSingleNode(PlayerConfigLabel.SkillList).ChildNodes;
		}
		for(int i = 0;i<nodeList.Count;i++)
		{
			result.Add(nodeList[i].Attributes);
		}
		
		return result;
	}
	
	/// <summary>
	/// Parses the offline config asset on each call and returns attributes 1 to 3 of its first
	/// child node. Attribute 0 is not returned.
	/// </summary>
	public static System.Collections.Generic.List<string> GetOfflineConfig()
	{
		UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.OfflineConfig,Folder.Config);
		
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNode offlineConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectSingleNode(ConfigLabel.ChildNode);
		System.Collections.Generic.List<string> infoList = new System.Collections.Generic.List<string>()
		{
			offlineConfig.Attributes[1].Value,
			offlineConfig.Attributes[2].Value,
			offlineConfig.Attributes[3].Value
		};

        return infoList;
    }

    /// <summary>
    /// Parsed anew on each call; returns all attributes of the first child node of the visit
    /// config.
    /// </summary>
    public static System.Xml.XmlAttributeCollection GetVisitConfig()
	{
		UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.VisitConfig,Folder.Config);
		
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNode visitConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectSingleNode(ConfigLabel.ChildNode);
		
		return visitConfig.Attributes;
	}

    /// <summary>
    /// Same shape as GetVisitConfig, for the plaza room config asset.
    /// </summary>
    public static System.Xml.XmlAttributeCollection GetPlazaRoomConfig()
    {
        UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.PlazaroomConfig, Folder.Config);

        System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        System.Xml.XmlNode visitConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectSingleNode(ConfigLabel.ChildNode);

        return visitConfig.Attributes;
    }

    /// <summary>
    /// Same shape, for the award config: the attributes of the first child node only.
    /// </summary>
    public static System.Xml.XmlAttributeCollection GetAwardConfig()
	{
		UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.AwardConfig,Folder.Config);
		
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNode awardConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectSingleNode(ConfigLabel.ChildNode);
		
		return awardConfig.Attributes;
	}

	/// <summary>
	/// Unlike the single-node readers, returns the attributes of every child node of the IAP
	/// config, in document order.
	/// </summary>
	public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetIAPConfig()
	{
		UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.IAPConfig,Folder.Config);
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNodeList iapConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode);
		System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();
		for(int nodeIndex = 0;nodeIndex < iapConfig.Count; nodeIndex ++)
		{
			result.Add(iapConfig[nodeIndex].Attributes);
		}
		
		return result;
	}
	
	/// <summary>
	/// Flattens the Pack, Skill and Ability config tables into one list, in that order, reusing one
	/// XmlDocument for the three loads.
	/// </summary>
	public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetSkillConfig()
    {
        UnityEngine.TextAsset textAsset;
        System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
        System.Collections.Generic.List<System.Xml.XmlNodeList> nodeLists = new System.Collections.Generic.List<System.Xml.XmlNodeList>();
        System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();

        textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.PackConfig, Folder.Config);
        xmlDocument.LoadXml(textAsset.text);
        nodeLists.Add(xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode));

        textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.SkillConfig, Folder.Config);
        xmlDocument.LoadXml(textAsset.text);
		nodeLists.Add(xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode));

        textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.AbilityConfig, Folder.Config);
        xmlDocument.LoadXml(textAsset.text);
        nodeLists.Add(xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode));

        for (int nodeListIndex = 0; nodeListIndex < nodeLists.Count; nodeListIndex++)
        {
            for (int nodeIndex = 0; nodeIndex < nodeLists[nodeListIndex].Count; nodeIndex++)
            {
                result.Add(nodeLists[nodeListIndex][nodeIndex].Attributes);
            }
        }

        return result;
	}
	
	/// <summary>
	/// Returns the attributes of each sign-in config entry in document order.
	/// </summary>
	public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetSignConfig()
	{
		UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.SigninConfig,Folder.Config);
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNodeList signnConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode);
		System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();
		for(int nodeIndex = 0;nodeIndex < signnConfig.Count; nodeIndex ++)
		{
			result.Add(signnConfig[nodeIndex].Attributes);
		}
		
		return result;
	}
	
	/// <summary>
	/// A caller can pass its own TextAsset; otherwise the bundled flower config is loaded.
	/// </summary>
	public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetFlowerConfig(UnityEngine.TextAsset textAsset = null)
	{
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		
		
		if(textAsset == null)
		{
			textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.FlowerConfig,Folder.Config);
		}
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNodeList flowerConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode);
		System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();
		for(int nodeIndex = 0;nodeIndex < flowerConfig.Count; nodeIndex ++)
		{
			result.Add(flowerConfig[nodeIndex].Attributes);
		}
		
		return result;
	}

    /// <summary>
    /// Same pattern for the lottery config entries.
    /// </summary>
    public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetLotteryConfig()
    {
        UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.LotteryConfig, Folder.Config);
        System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        System.Xml.XmlNodeList signnConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode);
        System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();
        for (int nodeIndex = 0; nodeIndex < signnConfig.Count; nodeIndex++)
        {
            result.Add(signnConfig[nodeIndex].Attributes);
        }

        return result;
    }

    /// <summary>
    /// Same pattern for the achievement config entries.
    /// </summary>
    public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetAchieveConfig()
	{
		UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.AchieveConfig,Folder.Config);
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNodeList achieveConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode);
		System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();
		for(int nodeIndex = 0;nodeIndex < achieveConfig.Count; nodeIndex ++)
		{
			result.Add(achieveConfig[nodeIndex].Attributes);
		}
		
		return result;
	}
	
	/// <summary>
	/// A caller can pass its own TextAsset; otherwise the bundled dress room config is loaded.
	/// </summary>
	public static System.Collections.Generic.List<System.Xml.XmlAttributeCollection> GetDressRoomConfig(UnityEngine.TextAsset textAsset = null)
	{
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		
		
		if(textAsset == null)
		{
			textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ResourceLabel.DressroomConfig,Folder.Config);
		}
		xmlDocument.LoadXml(textAsset.text);
		
		System.Xml.XmlNodeList dressRoomConfig = xmlDocument.SelectSingleNode(ConfigLabel.RootNode).SelectNodes(ConfigLabel.ChildNode);
		System.Collections.Generic.List<System.Xml.XmlAttributeCollection> result = new System.Collections.Generic.List<System.Xml.XmlAttributeCollection>();
		for(int nodeIndex = 0;nodeIndex < dressRoomConfig.Count; nodeIndex ++)
		{
			result.Add(dressRoomConfig[nodeIndex].Attributes);
		}
		
		return result;
	}
	
	/// <summary>
	/// Scans the Skill elements of any save document for one whose ID attribute (index 0) is
	/// "Ability1" and returns its Level at index 3. It returns -1 when no such entry exists.
	/// </summary>
	public static int GetGardenLevel(System.Xml.XmlDocument xmlDocument)
	{
		System.Xml.XmlNodeList skillList = xmlDocument.SelectNodes(PlayerConfigLabel.RootNode+"/"+PlayerConfigLabel.SkillList+"/"+PlayerConfigLabel.Skill);
		
		for(int nodeIndex = 0; nodeIndex < skillList.Count; nodeIndex ++)
		{
			if(skillList[nodeIndex].Attributes[0].Value == "Ability1")
			{
				return int.Parse(skillList[nodeIndex].Attributes[3].Value);
			}
		} 

		return -1;
	}
	
	/// <summary>
	/// Reads the Version of any save document through one XPath made of the root and Version
	/// labels.
	/// </summary>
	public static int GetConfigVersion(System.Xml.XmlDocument xmlDocument)
	{
		return int.Parse(( xmlDocument.SelectSingleNode(PlayerConfigLabel.RootNode+"/"+PlayerConfigLabel.Version).Attributes[0]).Value);
	}
	/// <summary>
	/// Twelve names in the same slot order as GetDressData: eight clothing slots, with the four
	/// sleeve slots set to "Empty".
	/// </summary>
	public static System.Collections.Generic.List<string> GetDefaultDressDatas()
    {
        System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
		result.Add("脑壳-缺失");
		result.Add("裙子-缺失");
		result.Add("鞋子-缺失");
		result.Add("头饰-缺失");
		result.Add("上衣-缺失");
		result.Add("眼睛1");
		result.Add("嘴巴1");
		result.Add("翅膀-缺失");
		result.Add("Empty");
		result.Add("Empty");
		result.Add("Empty");
		result.Add("Empty");
		
		return result;
	}
	
	/// <summary>
	/// Loads and parses any asset from the Config folder by name, as a new document on each call.
	/// </summary>
	public static System.Xml.XmlDocument GetXmlDocument(string ConfigName)
	{
		UnityEngine.TextAsset textAsset = ResourceManager.Load<UnityEngine.TextAsset>(ConfigName,Folder.Config);
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		return xmlDocument;
	}
	
	/// <summary>
	/// Upgrades nativeDoc in place by running, in ascending order, each ToVersion step whose
	/// threshold is above nativeVersion. Every step stamps its own number into Version, so the
	/// document ends at the last step run. Example: version 43 runs the steps for 44 and 45, and a
	/// version at or above 45 runs none.
	/// </summary>
	public static System.Xml.XmlDocument UpdateConfigDocument(int nativeVersion,System.Xml.XmlDocument nativeDoc,System.Xml.XmlDocument defaultDoc)
	{
		if(nativeVersion < 0)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 0");
			ToVersion0(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 1)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 1");
			ToVersion1(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 2)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 2");
			ToVersion2(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 3)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 3");
			ToVersion3(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 4)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 4");
			ToVersion4(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 5)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 5");
			ToVersion5(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 6)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 6");
			ToVersion6(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 7)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 7");
			ToVersion7(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 8)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 8");
			ToVersion8(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 9)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 9");
			ToVersion9(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 10)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 10");
			ToVersion10(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 11)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 11");
			ToVersion11(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 12)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 12");
			ToVersion12(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 13)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 13");
			ToVersion13(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 14)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 14");
			ToVersion14(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 15)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 15");
			ToVersion15(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 16)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 16");
			ToVersion16(nativeDoc,defaultDoc);
		}
		if(nativeVersion < 17)
		{
			UnityEngine.Debug.LogWarning("UpdateArchive to 17");
			ToVersion17(nativeDoc,defaultDoc);
		}
        if (nativeVersion < 18)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 18");
            ToVersion18(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 19)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 19");
            ToVersion19(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 20)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 20");
            ToVersion20(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 21)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 21");
            ToVersion21(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 22)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 22");
            ToVersion22(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 23)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 23");
            ToVersion23(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 24)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 24");
            ToVersion24(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 25)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 25");
            ToVersion25(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 26)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 26");
            ToVersion26(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 28)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 28");
            ToVersion28(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 29)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 29");
            ToVersion29(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 30)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 30");
            ToVersion30(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 31)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 31");
            ToVersion31(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 32)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 32");
            ToVersion32(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 33)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 33");
            ToVersion33(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 34)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 34");
            ToVersion34(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 35)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 35");
            ToVersion35(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 36)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 36");
            ToVersion36(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 37)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 37");
            ToVersion37(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 38)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 38");
            ToVersion38(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 39)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 39");
            ToVersion39(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 40)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 40");
            ToVersion40(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 41)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 41");
            ToVersion41(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 42)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 42");
            ToVersion42(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 43)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 43");
            ToVersion43(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 44)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 44");
            ToVersion44(nativeDoc, defaultDoc);
        }
        if (nativeVersion < 45)
        {
            UnityEngine.Debug.LogWarning("UpdateArchive to 45");
            ToVersion45(nativeDoc, defaultDoc);
        }
        // The same object that was passed in, now mutated, is returned.
        return nativeDoc;
	}
	
	/// <summary>
	/// Each ToVersion step stamps its number into Version and then adds what that version
	/// introduced. Here a deep copy of the default's ADPlayTime node is appended to the root.
	/// </summary>
	public static System.Xml.XmlDocument ToVersion0(System.Xml.XmlDocument nativeDoc,System.Xml.XmlDocument defaultDoc)
	{
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 0.ToString();
		
		System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.ADPlayTime);
		// ImportNode makes a copy owned by nativeDoc; a node belonging to defaultDoc could not be
		// appended to nativeDoc directly.
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));
		
		return nativeDoc;
	}
	
	/// <summary>
	/// Adds the default SerialNumber node, which SaveDatas later fills from HttpManager.
	/// </summary>
	public static System.Xml.XmlDocument ToVersion1(System.Xml.XmlDocument nativeDoc,System.Xml.XmlDocument defaultDoc)
	{
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 1.ToString();
		
		System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.SerialNumber);
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));
		
		return nativeDoc;
	}

	/// <summary>
	/// Adds the default NotificationIndex node.
	/// </summary>
	public static System.Xml.XmlDocument ToVersion2(System.Xml.XmlDocument nativeDoc,System.Xml.XmlDocument defaultDoc)
	{
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 2.ToString();
		
		System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.NotificationIndex);
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));
		
		return nativeDoc;
	}
	
	/// <summary>
	/// Adds the default NickName node.
	/// </summary>
	public static System.Xml.XmlDocument ToVersion3(System.Xml.XmlDocument nativeDoc,System.Xml.XmlDocument defaultDoc)
	{
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 3.ToString();
		
		System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.NickName);
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));
		
		return nativeDoc;
	}
	
	/// <summary>
	/// Adds four sleeve attributes to DressData and fills them from the Top attribute. This relies
	/// on DressData having exactly eight attributes beforehand, so the new ones land at positions 8
	/// to 11.
	/// </summary>
	public static System.Xml.XmlDocument ToVersion4(System.Xml.XmlDocument nativeDoc,System.Xml.XmlDocument defaultDoc)
	{
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 4.ToString();
		
		System.Xml.XmlNode node = nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.DressData);
		
		// Appended in the order left long, left short, right long, right short, matching the order
		// of the list GetSleeveListByTop returns.
		System.Xml.XmlAttribute xa = node.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.LeftLongSleeveSlot));
		xa.Value = "Empty";
		xa = node.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.LeftShortSleeveSlot));
		xa.Value = "Empty";
		xa = node.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.RightLongSleeveSlot));
		xa.Value = "Empty";
		xa = node.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.RightShortSleeveSlot));
		xa.Value = "Empty";
		
		// Attribute 4 is the Top slot in the order that GetDressData and GetDressDataIDs use.
		System.Collections.Generic.List<string> sleeveNames = GetSleeveListByTop(node.Attributes[4].Value);
		
		node.Attributes[8].Value = sleeveNames[0];
		node.Attributes[9].Value = sleeveNames[1];
		node.Attributes[10].Value = sleeveNames[2];
		node.Attributes[11].Value = sleeveNames[3];
		
		return nativeDoc;
	}
	
	/// <summary>
	/// Maps a top armature name to four sleeve slots: left long, left short, right long, right
	/// short. Listed tops get short sleeves at positions 1 and 3; any other name gets long sleeves
	/// at 0 and 2. Example: "上衣7" gives Empty, "短袖7左", Empty, "短袖7右".
	/// </summary>
	public static System.Collections.Generic.List<string> GetSleeveListByTop(string topName)
    {
        System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>() { "Empty", "Empty", "Empty", "Empty" };
        if (topName == "上衣1")
        {
            result[1] = "短袖1左";
            result[3] = "短袖1右";
        }
        else if (topName == "上衣2")
        {
            result[1] = "短袖2左";
            result[3] = "短袖2右";
        }
        else if (topName == "上衣3")
        {
            result[1] = "短袖2左";
            result[3] = "短袖2右";
        }
        else if (topName == "上衣5")
        {
            result[1] = "短袖2左";
            result[3] = "短袖2右";
        }
        else if (topName == "上衣6")
        {
            result[1] = "短袖6左";
            result[3] = "短袖6右";
        }
        else if (topName == "上衣7")
        {
            result[1] = "短袖7左";
            result[3] = "短袖7右";
        }
        else if (topName == "上衣7(粉)")
        {
            result[1] = "短袖7粉左";
            result[3] = "短袖7粉右";
        }
        else if (topName == "上衣12")
        {
            result[1] = "短袖12左";
            result[3] = "短袖12右";
        }
        else if (topName == "上衣13")
        {
            result[1] = "短袖13左";
            result[3] = "短袖13右";
        }
        else if (topName == "上衣13(紫)")
        {
            result[1] = "短袖13蓝左";
            result[3] = "短袖13蓝右";
        }
        else
        {
            result[0] = "长袖9左";
            result[2] = "长袖9右";
        }

        return result;
    }

	/// <summary>
	/// Only stamps version 5.
	/// </summary>
	public static System.Xml.XmlDocument ToVersion5(System.Xml.XmlDocument nativeDoc,System.Xml.XmlDocument defaultDoc)
	{
		nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 5.ToString();
		
		return nativeDoc;
	}

    public static System.Xml.XmlDocument ToVersion6(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 6.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.NewFlowerFlag);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Creates FlowerAmtList with one DefaultFlowerAmt per entry of FlowerList. Example: "3 7 9"
    /// gives "1 1 1". An empty list still splits into one empty entry and so gives "1".
    /// </summary>
    public static System.Xml.XmlDocument ToVersion7(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 7.ToString();
        System.Xml.XmlNode flowerListNode = nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.FlowerList);
        string[] flowerStringArray = flowerListNode.Attributes[0].Value.Split(' ');
        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.FlowerAmtList);
        // The text is built on the default document's own node before a copy is imported, so
        // DefaultConfigDocument keeps these values afterwards.
        importNode.Attributes[0].Value = string.Empty;
        foreach (string id in flowerStringArray)
        {
            importNode.Attributes[0].Value += " " + DefaultFlowerAmt;
        }
        importNode.Attributes[0].Value = importNode.Attributes[0].Value.TrimStart();
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));
        return nativeDoc;
    }

    /// <summary>
    /// Adds the plaza room tutorial flag and its index node from the default.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion8(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 8.ToString();
        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.TutorialPlazaRoom);
        System.Xml.XmlNode importNode01 = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.TutorialIndexPlazaRoom);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode01, true));
        return nativeDoc;
    }

    /// <summary>
    /// Appends six chest and room counters to AchieveData and sets them to DefaultAchieveValue.
    /// Filling positions 9 to 14 assumes the node had exactly nine attributes before; SaveAchieve
    /// and GetAchieveValues use these same positions.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion9(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 9.ToString();
        System.Xml.XmlNode nativeNode = nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.AchieveData);
        nativeNode.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.CreateRoomAmt));
        nativeNode.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.CreateChestAmt));
        nativeNode.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.CreateLuckyChestAmt));
        nativeNode.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.CreateGuessColorChestAmt));
        nativeNode.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.CreateGuessNumberChestAmt));
        nativeNode.Attributes.Append(nativeDoc.CreateAttribute(PlayerConfigLabel.GetChestAwardAmt));

        nativeNode.Attributes[9].Value = DefaultAchieveValue.ToString();
        nativeNode.Attributes[10].Value = DefaultAchieveValue.ToString();
        nativeNode.Attributes[11].Value = DefaultAchieveValue.ToString();
        nativeNode.Attributes[12].Value = DefaultAchieveValue.ToString();
        nativeNode.Attributes[13].Value = DefaultAchieveValue.ToString();
        nativeNode.Attributes[14].Value = DefaultAchieveValue.ToString();
        return nativeDoc;
    }

    /// <summary>
    /// Hands the root to ChestManager.ClearRefundAndOperateData to reset chest data stored in the
    /// save.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion10(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 10.ToString();
        ChestManager.ClearRefundAndOperateData(nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode));
        return nativeDoc;
    }

    /// <summary>
    /// Adds ReplayVersion, which LoadConfigDocument reads and increments after a reset.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion11(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 11.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.ReplayVersion);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Adds the default ExtraSlot node.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion12(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 12.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.ExtraSlot);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Adds the default CurrentMinigameType node.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion13(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 13.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.CurrentMinigameType);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Adds the default LastPrivateMessageDate node.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion14(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 14.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.LastPrivateMessageDate);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Adds the default LastApplicantSerialNumber node.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion15(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 15.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.LastApplicantSerialNumber);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Adds the find-missing minigame tutorial flag and index that SaveDatas writes.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion16(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 16.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.FindMissingMinigameTutorial);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.FindMissingMinigameTutorialIndex);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Only stamps version 17.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion17(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 17.ToString();

        return nativeDoc;
    }

    /// <summary>
    /// Removes the HotUpdate folder under persistentDataPath with all its contents, if present.
    /// When one cascade runs several such steps, only the first finds the folder; the Exists check
    /// makes the later ones do nothing.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion18(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 18.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// Another HotUpdate folder removal, stamped as version 19.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion19(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 19.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// Adds the default MinigameCoolFlag node.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion20(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 20.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.MinigameCoolFlag);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 21.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion21(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 21.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 22.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion22(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 22.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 23.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion23(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 23.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 24.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion24(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 24.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// Adds the fashion show tutorial flag and its index node, both of which SaveDatas writes.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion25(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 25.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.FashionShowTutorial);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.FashionShowTutorialIndex);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    /// <summary>
    /// Only stamps version 26.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion26(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 26.ToString();

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion27(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 27.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 28.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion28(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 28.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }



    /// <summary>
    /// HotUpdate folder removal for version 29.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion29(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 29.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 30.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion30(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 30.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 31.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion31(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 31.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 32.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion32(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 32.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 33.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion33(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 33.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 34.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion34(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 34.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 35.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion35(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 35.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 36.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion36(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 36.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// HotUpdate folder removal for version 37.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion37(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 37.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    /// <summary>
    /// Adds the ChangeMouseTutorial node that SaveDatas writes.
    /// </summary>
    public static System.Xml.XmlDocument ToVersion38(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 38.ToString();

        System.Xml.XmlNode importNode = defaultDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.ChangeMouseTutorial);
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).AppendChild(nativeDoc.ImportNode(importNode, true));

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion39(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        // HotUpdate folder removal for version 39.
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 39.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion40(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        // HotUpdate folder removal for version 40.
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 40.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion41(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        // HotUpdate folder removal for version 41.
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 41.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion42(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        // HotUpdate folder removal for version 42.
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 42.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion43(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        // HotUpdate folder removal for version 43.
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 43.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion44(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        // HotUpdate folder removal for version 44.
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 44.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }

    public static System.Xml.XmlDocument ToVersion45(System.Xml.XmlDocument nativeDoc, System.Xml.XmlDocument defaultDoc)
    {
        // HotUpdate folder removal for version 45, the highest step UpdateConfigDocument runs.
        nativeDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value = 45.ToString();

        string streamingAssetsPath = string.Format("{0}{1}HotUpdate", UnityEngine.Application.persistentDataPath, System.IO.Path.DirectorySeparatorChar);
        if (System.IO.Directory.Exists(streamingAssetsPath))
        {
            System.IO.Directory.Delete(streamingAssetsPath, true);
        }

        return nativeDoc;
    }


    /// <summary>
    /// Copies the live game state into the in-memory document only; nothing is written to disk
    /// here. Some Save* calls return early on their own, for example during tutorials or visits.
    /// </summary>
    public static void SaveConfigDocument()
	{
		if(Initializer.Inited)
		{
            SaveSkillList();
            SaveAchieve();
            SaveDress();
            SavePlantList();
            SaveDatas();
            SaveFlowers();

            ChestManager.SaveToConfig();
        }
	}

	/// <summary>
	/// Persists the document in a fixed order: a plain PlayerPrefs backup, then an encrypted copy
	/// written to ConfigPath, then the MD5 of the bytes just written. LoadConfigDocument compares
	/// that MD5 on the next launch.
	/// </summary>
	public static void SaveConfigDocumentToDisk()
	{
		if(Initializer.Inited)
		{
			//  PlayerPref 备份
			PlayerPrefManager.SaveStr("Player_Config", ConfigDocument.OuterXml);
			
			// LoadXml builds a separate tree, so encryption changes only this copy and the live
			// document stays readable.
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			xmlDocument.LoadXml(ConfigDocument.OuterXml);
			
			Auxiliary.EncryptXml(xmlDocument);

			System.IO.StreamWriter writer = new System.IO.StreamWriter(ConfigPath);
			writer.Write(xmlDocument.OuterXml);
			writer.Close();
			
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			// The hash is taken from the written file rather than from memory, so it matches
			// exactly what LoadConfigDocument will hash.
			byte[] result = System.IO.File.ReadAllBytes(ConfigPath);
			UnityEngine.PlayerPrefs.SetString(Lib.ConfigPrefs,Auxiliary.ToString(md5.ComputeHash(result)));
		}
	}	
	
	/// <summary>
	/// Marks the save for replacement and quits. Version is set to ConfigReplayVersion, the state
	/// is saved and written to disk, and after DelayCall a message is shown whose callback quits
	/// the application. On the next launch LoadConfigDocument sees the sentinel and starts from the
	/// default.
	/// </summary>
	public static void ResetConfigDocument()
	{
		ConfigRootNode.SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value  = ConfigReplayVersion.ToString();
		SaveConfigDocument();
		// Sets the Manager upload and download flags before the disk write; what they trigger is
		// handled by Manager.
		Manager.UploadConfigFlag = true;
		Manager.DownloadConfigFlag = true;   
		SaveConfigDocumentToDisk();
		DelayCall.Call(1,()=>
		{
			Bubble.Show(null,Language.GetStr(LanguageLabel.UI__La_Lab0),null,null,()=>{UnityEngine.Application.Quit();});
		});
	}
}
