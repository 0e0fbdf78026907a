/*
 * Shared helpers for a Unity game, on a component that also runs per-frame input checks and is
 * reached through the static Instance set in Awake. The encryption helpers all use one lazily
 * created DES provider, so text and XML encrypted here can only be read back through the same Des
 * instance. Config strings are turned into numbers, lists, vectors and Current values by the
 * StringTo* and CurrentParse methods, which return a caller-supplied default on null or empty
 * input. FmlParse evaluates a formula string: it substitutes named parameters, reduces parentheses
 * through FmlParse1, and FmlParse1 does the arithmetic through FmlParse2. The Shrink* methods pick
 * a magnitude band from Amount by the current language and either rescale the value or format it
 * with a unit suffix.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine.Events;
using ScottGarland;

/// <summary>
/// Currency kinds; CurrentParse maps config codes 1 to 5 onto Coin through AD and an empty code
/// onto Free.
/// </summary>
public enum Current
{
	Free,
	Coin,
	Diamond,
	Cash,
	Other,
	AD
}

/// <summary>
/// Component whose Update drives the Escape quit prompt and the AnyKeyDown/AnyKeyUp flags; its
/// static members can be used without an instance, but DelayCall needs one.
/// </summary>
public class Auxiliary : Regist
{
	public string String1;
	public string String2;

	public TextAsset DragonboneSke;
	public List<Sprite> Sprites;
	public Sprite Sprite;

	public TextAsset TextAsset;
	public Texture2D Texture;
	public Texture2D Texture1;
	public Texture2D Texture2;
	public AnimationClip AnimationClip;

	public Font Font;
	public GameObject Go;
	public List<GameObject> GoList;
	public List<SpriteRenderer> SrList;

	/// <summary>
	/// True from the Update in which all keys are released after a press until the next Update that
	/// still sees no key held, so it lasts one frame unless a key is pressed again at once.
	/// </summary>
	public static bool AnyKeyUp;
	/// <summary>
	/// Set on the frame a key goes down and kept while any key is held; cleared by Update when
	/// AnyKeyUp is raised.
	/// </summary>
	public static bool AnyKeyDown;

	/// <summary>
	/// Assigned in Awake, so the most recently awakened Auxiliary wins and the field is null before
	/// any Awake has run.
	/// </summary>
	public static Auxiliary Instance;

	private static MD5 _MD5;
	/// <summary>
	/// Shared hash provider, created on first read; the setter can swap it, and GetMD5 then uses
	/// the new one.
	/// </summary>
	public static MD5 MD5
	{
		get
		{
			if (_MD5 == null)
			{
				_MD5 = new MD5CryptoServiceProvider();
			}
			return _MD5;
		}
		set
		{
			_MD5 = value;
		}
	}

	private static DESCryptoServiceProvider _Des;
	/// <summary>
	/// Shared DES provider, created on first read with its IV and Key set from fixed UTF-8 strings;
	/// Encrypt, Decrypt, EncryptXml and DecryptXml all use it, so replacing it through the setter
	/// makes data encrypted earlier unreadable by later calls.
	/// </summary>
	public static DESCryptoServiceProvider Des
	{
		get
		{
			if (_Des == null)
			{
				_Des = new DESCryptoServiceProvider();
				_Des.IV = System.Text.Encoding.UTF8.GetBytes("DES_IV__");
				_Des.Key = System.Text.Encoding.UTF8.GetBytes("DES_KEY_");
			}
			return _Des;
		}
		set
		{
			_Des = value;
		}
	}

	/// <summary>
	/// When the base call reports true this returns true and leaves enabled as it was; otherwise it
	/// turns the component on so Update starts running, and returns false.
	/// </summary>
	public override bool InitAtOnce()
	{
		if (base.InitAtOnce() == true)
		{
			return true;
		}
		enabled = true;
		return false;
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Pausing happens before the dialog shows; only the second callback clears the pause, while
	/// the quit callback ends the application.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(UnityEngine.KeyCode.Escape) == true)
		{
			MiniGameManager.Pause = true;
			Bubble.Show(null, Language.GetStr(LanguageLabel.Common__QuitGame), null, null, Application.Quit, delegate ()
			{
				MiniGameManager.Pause = false;
			}, true);
		}

		// This check runs before the release check below, so a flag raised in one Update is only
		// cleared by the next one, giving other scripts a full frame to read it.
		if (AnyKeyUp == true)
		{
			if (Input.anyKey == false)
			{
				AnyKeyUp = false;
			}
		}

		if (Input.anyKeyDown == true)
		{
			AnyKeyDown = true;
		}
		
		if (AnyKeyDown == true)
		{
			if (Input.anyKey == false)
			{
				AnyKeyUp = true;
				AnyKeyDown = false;
			}
		}

	}

	/// <summary>
	/// Zeroes the cooldown timer of every skill in Manager.CoolSkillList.
	/// </summary>
	static void ResetAllCd()
	{
		for (int i = 0; i < Manager.CoolSkillList.Count; i++)
		{
			Manager.CoolSkillList[i].CoolTimer = 0;
		}
	}

	/// <summary>
	/// Binary-serializes obj into memory and hashes the stream's buffer with the shared MD5; obj
	/// must be serializable by BinaryFormatter or Serialize throws.
	/// </summary>
	public static byte[] GetMD5(object obj)
	{
		System.IO.MemoryStream ms = new System.IO.MemoryStream();
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();  //或者Soap等方式
		formatter.Serialize(ms, obj);
		byte[] bs = ms.GetBuffer();
		ms.Dispose();
		return MD5.ComputeHash(bs);
	}

	/// <summary>
	/// Replaces the document's root element in place with an EncryptedData element holding its
	/// DES-encrypted content; the last argument false encrypts the whole element, not only its
	/// content.
	/// </summary>
	public static void EncryptXml(System.Xml.XmlDocument doc)
	{
		System.Security.Cryptography.Xml.EncryptedXml enXml = new System.Security.Cryptography.Xml.EncryptedXml();
		//加密节点
		System.Xml.XmlElement element = doc.DocumentElement;
		//用des算法把节点加密secret成byte[]
		byte[] encryptByte = enXml.EncryptData(element, Des, false);

		System.Security.Cryptography.Xml.EncryptedData encryptData = new System.Security.Cryptography.Xml.EncryptedData();
		//类型
		encryptData.Type = System.Security.Cryptography.Xml.EncryptedXml.XmlEncElementUrl;
		//加密回转算法
		encryptData.EncryptionMethod = new System.Security.Cryptography.Xml.EncryptionMethod(System.Security.Cryptography.Xml.EncryptedXml.XmlEncDESUrl);
		//cipher为描述byte数组
		encryptData.CipherData.CipherValue = encryptByte;

		//通过replaced命令被加密的节点替换成要加密的节点
		System.Security.Cryptography.Xml.EncryptedXml.ReplaceElement(element, encryptData, false);
	}

	/// <summary>
	/// Reverses EncryptXml: takes the first EncryptedData element in the document, decrypts it with
	/// the shared Des, and swaps the plaintext back in; the key and IV must match the ones used to
	/// encrypt.
	/// </summary>
	public static void DecryptXml(System.Xml.XmlDocument doc)
	{
		System.Security.Cryptography.Xml.EncryptedXml deXmL = new System.Security.Cryptography.Xml.EncryptedXml();
		//加载需要解密的文本
		System.Xml.XmlElement encryptElement = (System.Xml.XmlElement)doc.GetElementsByTagName("EncryptedData")[0];

		//构建XMLEncryption命名空间中model的数据给解密算法
		System.Security.Cryptography.Xml.EncryptedData ed = new System.Security.Cryptography.Xml.EncryptedData();
		ed.LoadXml(encryptElement);
		//解密data
		byte[] decryptByte = deXmL.DecryptData(ed, Des);

		//替换节点
		deXmL.ReplaceData(encryptElement, decryptByte);

	}

	/// <summary>
	/// Encrypts the UTF-8 bytes of str with a fresh encryptor from the shared Des; with the
	/// provider's default PKCS7 padding the output length is a multiple of 8, so a 5-byte string
	/// gives 8 bytes.
	/// </summary>
	public static byte[] Encrypt(string str)
	{
		byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(str);
		ICryptoTransform ctDes = Des.CreateEncryptor();
		byte[] resultArray = ctDes.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return resultArray;
	}

	/// <summary>
	/// Parses a space-separated list of decimal byte values, for example "1 22 3" gives {1, 22, 3};
	/// an empty string or a value above 255 makes byte.Parse throw.
	/// </summary>
	public static byte[] ToBytes(string str)
	{
		string[] s = str.Split(' ');
		byte[] bs = new byte[s.Length];
		for (int i = 0; i < bs.Length; i++)
		{
			bs[i] = byte.Parse(s[i]);
		}
		return bs;
	}

	/// <summary>
	/// Expects the text form produced by ToString(Encrypt(s)), so Decrypt(ToString(Encrypt(s)))
	/// returns s.
	/// </summary>
	public static string Decrypt(string str)
	{
		byte[] toDecryptArray = ToBytes(str);
		ICryptoTransform ctDes = Des.CreateDecryptor();
		byte[] resultArray = ctDes.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
		return System.Text.Encoding.UTF8.GetString(resultArray);
	}

	/// <summary>
	/// Joins bytes with single spaces and no trailing space, for example {1, 22, 3} gives "1 22 3",
	/// the form ToBytes reads back.
	/// </summary>
	public static string ToString(byte[] bytes)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < bytes.Length; i++)
		{
			if (i == bytes.Length - 1)
			{
				sb.Append(bytes[i]);
			}
			else
			{
				sb.Append(bytes[i] + " ");
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// GetComponentsInChildren includes tra itself and inactive children; an object with
	/// IgnoreIndexing is skipped on its own, but its children are still added.
	/// </summary>
	public static void CompileDic(Transform tra, Dictionary<string, Transform> dic, bool enableIgnore = true)
	{

		Transform[] gos = tra.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < gos.Length; i++)
		{

			if (enableIgnore == true &&  gos[i].GetComponent<IgnoreIndexing>() != null)
			{
				continue;
			}

			// Names are keys, so two objects with the same name under tra throw with that name as
			// the message.
			if (dic.ContainsKey(gos[i].name))
			{
				throw new Exception(gos[i].name);
			}

			dic.Add(gos[i].name, gos[i]);
		}
	}

	/// <summary>
	/// Only seconds are handled; in English the unit carries a leading space and is singular for 0
	/// or 1, in Chinese it is appended with no space, and any other language or unit throws.
	/// </summary>
	public static string GetUnit(int value, Unit unit)
	{
		if (unit == Unit.Second)
		{
			if (LanguageManager.CurrentLanguage == CurrentLanguage.English)
			{
				if (value == 0 || value == 1)
				{
					return " Second";
				}
				else
				{
					return " Seconds";
				}
			}
			else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseSimplified)
			{
				return "秒";
			}
			else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseTraditional)
			{
				return "秒";
			}
			else
			{
				throw new System.Exception();
			}
		}
		else
		{
			throw new System.Exception();
		}
	}

	public static string GetStreamPath()
	{
		if (Application.isEditor)
		{
			return "file://" + Application.streamingAssetsPath;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return "file://" + Application.streamingAssetsPath;
		}
		else if (Application.isMobilePlatform)
		{
			return "" + Application.streamingAssetsPath;
		}
		else
		{
			throw new Exception();
		}
	}

	/// <summary>
	/// Runs the coroutine on this component, so it stops if this object is disabled or destroyed
	/// before the delay ends.
	/// </summary>
	public Coroutine DelayCall(UnityAction function, int frame)
	{
		return this.StartCoroutine(IDelayCall(function, frame));
	}

	public Coroutine DelayCall(UnityAction function, float time)
	{
		return this.StartCoroutine(IDelayCall(function, time));
	}

	/// <summary>
	/// With frame 0 the loop never yields and function runs during StartCoroutine itself; with
	/// frame 2 it runs on the second frame after the call.
	/// </summary>
	public static IEnumerator IDelayCall(UnityAction function, int frame)
	{
		int count = 0;
		while (count < frame)
		{
			count++;
			yield return null;
		}
		function();
	}

	public static IEnumerator IDelayCall(UnityAction function, float time)
	{
		// WaitForSeconds uses scaled time, so a time scale of 0 holds the call back.
		yield return new WaitForSeconds(time);
		function();
	}

	/// <summary>
	/// Evaluates a formula with no parentheses as a string: the first loop reduces each * or / with
	/// its two operands, then the second loop folds + and - left to right. Trace for "2+3*4": the
	/// '+' marks the left operand start at index 2, the '*' at index 3 is found, the end of the
	/// string closes the right operand, and "3*4" becomes "12.0000000", giving "2+12.0000000"; the
	/// second loop then returns "14.0000000".
	/// </summary>
	public static string FmlParse1(string str)
	{
		//乘除运算
		int targetIndex = 0;

		int startSeperateIndex = 0;

		bool found1 = false;

		bool found2 = false;

		for (int i = 0; i < str.Length; i++)
		{
			// After a * or /, the next operator or the end of the string closes the right operand
			// and the span from startSeperateIndex is replaced by its result, after which scanning
			// starts over.
			if (found2 == true)
			{
				if (str[i] == '+' || str[i] == '-' || str[i] == '*' || str[i] == '/')
				{
					str = str.Replace(startSeperateIndex, i - 1, FmlParse2(str[targetIndex],
						str.Between(startSeperateIndex, targetIndex - 1),
						str.Between(targetIndex + 1, i - 1)));
					i = 0;
					found2 = false;
				}
				else if (i == str.Length - 1)
				{
					str = str.Replace(startSeperateIndex, i, FmlParse2(str[targetIndex],
						str.Between(startSeperateIndex, targetIndex - 1),
						str.Between(targetIndex + 1, i)));
					break;
				}
			}
			else
			{
				// A + or - only moves the start of the next left operand past itself; a leading
				// '-' therefore stays attached, so "-2*3" becomes "-6.0000000".
				if (str[i] == '+' || str[i] == '-')
				{
					found1 = true;
					startSeperateIndex = i + 1;
				}
				else if (str[i] == '*' || str[i] == '/')
				{
					targetIndex = i;
					found2 = true;
					//未指定为默认为0
					if (found1 == false)
					{
						startSeperateIndex = 0;
					}
				}
			}
		}

		//加减运算
		found2 = false;

		for (int i = 0; i < str.Length; i++)
		{
			// One + or - at a time is evaluated from index 0, and the result replaces the left
			// part of the string; i = -1 restarts the scan at index 0 after the loop increment.
			if (found2 == true)
			{
				if (str[i] == '+' || str[i] == '-')
				{
					str = str.Replace(0, i - 1, FmlParse2(str[targetIndex],
						str.Between(0, targetIndex - 1),
						str.Between(targetIndex + 1, i - 1)));

					i = -1;
					found2 = false;
				}
				else if (i == str.Length - 1)
				{
					// Reaching the end with an operator pending means this is the last operation,
					// so its result is the answer.
					return FmlParse2(str[targetIndex],
						str.Between(0, targetIndex - 1),
						str.Between(targetIndex + 1, i));
				}
			}
			else
			{
				// The i > 0 test keeps a leading minus, including one left by an earlier negative
				// result such as "-2.0000000+5", from being taken as an operator.
				if ((str[i] == '+' || str[i] == '-') && i > 0)
				{
					targetIndex = i;
					found2 = true;
				}
			}
		}
		// Reached only when no + or - follows the first character, so str is already a single
		// number.
		return str;
	}

	/// <summary>
	/// Every result is written with seven decimals, so later steps of FmlParse1 parse strings such
	/// as "12.0000000"; an unknown operator throws with that character as the message.
	/// </summary>
	public static string FmlParse2(char op, string str1, string str2)
	{
		double A = double.Parse(str1);
		double B = double.Parse(str2);
		if (op == '+')
		{
			return (A + B).ToString("F7");
		}
		else if (op == '-')
		{
			return (A - B).ToString("F7");
		}
		else if (op == '*')
		{
			return (A * B).ToString("F7");
		}
		else if (op == '/')
		{
			return (A / B).ToString("F7");
		}
		else
		{
			throw new System.Exception(op.ToString());
		}
	}

	/// <summary>
	/// strings holds name, value pairs, for example FmlParse("a*2+b", "a", "3", "b", "1"); each
	/// name found is replaced by its value written with seven decimals before evaluation, and the
	/// final string is parsed to a double.
	/// </summary>
	public static double FmlParse(string str, params string[] strings)
	{
		//replace参数
		for (int i = 0; i < strings.Length; i += 2)
		{
			if (str.Contains(strings[i]))
			{
				str = str.Replace(strings[i], double.Parse(strings[i + 1]).ToString("F7"));
			}
		}

		//优先算括号
		int startIndex = 0;
		// startIndex keeps the last '(' seen, so the first ')' closes the innermost group;
		// "(1+(2*3))" first reduces "2*3", then rescans from the start through i = -1.
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] == '(')
			{
				startIndex = i;
			}
			else if (str[i] == ')')
			{
				str = str.Replace(startIndex, i, FmlParse1(str.Between(startIndex + 1, i - 1)));
				i = -1;
			}
		}

		return double.Parse(FmlParse1(str));
	}

	/// <summary>
	/// Cuts str to accuracy decimals without rounding, and drops the fraction entirely when those
	/// kept digits are all zero. For accuracy 1, "2.34" gives "2.3" and "5.04" gives "5"; a string
	/// with no '.' comes back unchanged. str must have at least accuracy digits after the point or
	/// the indexing throws.
	/// </summary>
	public static string OmitNumberStr(int accuray, string str)
	{
		int index = str.IndexOf('.');
		if (index == -1)
		{
			return str;
		}
		if (accuray == 0)
		{
			return str.Substring(0, index);
		}
		for (int i = index + 1; i < index + accuray + 1; i++)
		{
			if (str[i] != '0')
			{
				return str.Substring(0, index + accuray + 1);
			}
		}

		return str.Substring(0, index);
	}

	/// <summary>
	/// Returns value reduced to accuracy decimals of its magnitude band and scaled back up, so the
	/// number matches what the Shrink*Str methods display. The band quotient is formatted with one
	/// more decimal than wanted and OmitNumberStr cuts that digit off, so the kept digit is not
	/// rounded unless the extra digit carries: "2.396" becomes "2.40" and then "2.4".
	/// </summary>
	public static double ShrinkNumber(double value, int accuracy = 1)
	{
		if (LanguageManager.CurrentLanguage == CurrentLanguage.English)
		{
			//万	十万	百万	千万	十亿	百亿	千亿	兆	百兆	千兆	
			if (value < Amount.千)
			{
				return value;
			}
			else if (value < Amount.百万)
			{
				string temp = (value / Amount.千).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.千;
			}
			else if (value < Amount.十亿)
			{
				string temp = (value / Amount.百万).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.百万;
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.十亿).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.十亿;
			}
			else if (value < Amount.千兆)
			{
				string temp = (value / Amount.兆).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.兆;
			}
			else
			{
				string temp = (value / Amount.千兆).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.千兆;
			}
		}
		else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseSimplified
			|| LanguageManager.CurrentLanguage == CurrentLanguage.ChineseTraditional)
		{
			//万	千万
			//亿	千亿
			//兆	千兆
			//京	千京
			//垓	千垓
			if (value < Amount.万)
			{
				return value;
			}
			else if (value < Amount.千万)
			{
				string temp = (value / Amount.万).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.万;
			}
			else if (value < Amount.亿)
			{
				string temp = (value / Amount.千万).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.千万;
			}
			else if (value < Amount.千亿)
			{
				string temp = (value / Amount.亿).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.亿;
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.千亿).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.千亿;
			}
			else if (value < Amount.千兆)
			{
				string temp = (value / Amount.兆).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.兆;
			}
			else if (value < Amount.京)
			{
				string temp = (value / Amount.千兆).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.千兆;
			}
			else if (value < Amount.千京)
			{
				string temp = (value / Amount.京).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.京;
			}
			else if (new BigInteger(value.ToString("0")) < Amount.垓)
			{
				string temp = (value / Amount.千京).ToString("F" + (accuracy + 1));
				return double.Parse(Auxiliary.OmitNumberStr(accuracy, temp)) * Amount.千京;
			}
			else if (new BigInteger(value.ToString("0")) < Amount.千垓)
			{
				// Integer division drops the fraction, so accuracy has no effect in the top two
				// bands.
				string temp = (new BigInteger(value.ToString("0")) / Amount.垓).ToString();
				return double.Parse(Auxiliary.OmitNumberStr(0, temp)) * Amount.千京 * 10;
			}
			else
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.千垓).ToString();
				return double.Parse(Auxiliary.OmitNumberStr(0, temp)) * Amount.千京 * (10 * 1000);
			}
		}
		else
		{
			throw new System.Exception();
		}
	}

	/// <summary>
	/// Same bands as ShrinkNumber, but returns the cut quotient with a unit suffix; values below
	/// the first band are shown as whole numbers with "0" formatting, which rounds.
	/// </summary>
	public static string ShrinkBigNumberStr(double value, int accuracy = 1)
	{
		if (LanguageManager.CurrentLanguage == CurrentLanguage.English)
		{
			//万	十万	百万	千万	十亿	百亿	千亿	兆	百兆	千兆	
			if (value < Amount.千)
			{
				return value.ToString("0");
			}
			else if (value < Amount.百万)
			{
				string temp = ((value / Amount.千).ToString("F" + (accuracy + 1)));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "K";
			}
			else if (value < Amount.十亿)
			{
				string temp = (value / Amount.百万).ToString("F" + (accuracy + 1));
				//1000/1000 = 1.000
				return Auxiliary.OmitNumberStr(accuracy, temp) + "M";
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.十亿).ToString("F" + (accuracy + 1));
				//1000/1000 = 1.000
				return Auxiliary.OmitNumberStr(accuracy, temp) + "B";
			}
			else if (value < Amount.千兆)
			{
				string temp = ((value / Amount.兆).ToString("F" + (accuracy + 1)));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "T";
			}
			else
			{
				// Values at or above Amount.千兆 are still divided by Amount.兆 and labelled T, so
				// there is no higher English unit.
				string temp = ((value / Amount.兆).ToString("F" + (accuracy + 1)));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "T";
			}
		}
		else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseSimplified)
		{
			//万	千万
			//亿	千亿
			//兆	千兆
			//京	千京
			//垓	千垓

			if (value < Amount.万)
			{
				return value.ToString("0");
			}
			else if (value < Amount.千万)
			{
				string temp = (value / Amount.万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "万";
			}
			else if (value < Amount.亿)
			{
				string temp = (value / Amount.千万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千万";
			}
			else if (value < Amount.千亿)
			{
				string temp = (value / Amount.亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "亿";
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.千亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千亿";
			}
			else if (value < Amount.千兆)
			{
				string temp = (value / Amount.兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "兆";
			}
			else if (value < Amount.京)
			{
				string temp = (value / Amount.千兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千兆";
			}
			else if (value < Amount.千京)
			{
				string temp = (value / Amount.京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.垓)
			{
				string temp = (value / Amount.千京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.千垓)
			{
				// The integer quotient has no '.', so OmitNumberStr returns it unchanged.
				string temp = (new BigInteger(value.ToString("0")) / Amount.垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "垓";
			}
			else
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.千垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "千垓";
			}
		}
		else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseTraditional)
		{
			//万	千万
			//亿	千亿
			//兆	千兆
			//京	千京
			//垓	千垓

			if (value < Amount.万)
			{
				return value.ToString("0");
			}
			else if (value < Amount.千万)
			{
				string temp = (value / Amount.万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "萬";
			}
			else if (value < Amount.亿)
			{
				string temp = (value / Amount.千万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千萬";
			}
			else if (value < Amount.千亿)
			{
				string temp = (value / Amount.亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "億";
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.千亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千億";
			}
			else if (value < Amount.千兆)
			{
				string temp = (value / Amount.兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "兆";
			}
			else if (value < Amount.京)
			{
				string temp = (value / Amount.千兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千兆";
			}
			else if (value < Amount.千京)
			{
				string temp = (value / Amount.京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.垓)
			{
				string temp = (value / Amount.千京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.千垓)
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "垓";
			}
			else
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.千垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "千垓";
			}
		}
		else
		{
			throw new System.Exception();
		}
	}

	/// <summary>
	/// Identical to ShrinkBigNumberStr except below the first band, where the value keeps accuracy
	/// decimals, for example 12.34 with accuracy 1 gives "12.3".
	/// </summary>
	public static string ShrinkAllNumberStr(double value, int accuracy = 1)
	{
		if (LanguageManager.CurrentLanguage == CurrentLanguage.English)
		{
			//万	十万	百万	千万	十亿	百亿	千亿	兆	百兆	千兆	
			if (value < Amount.千)
			{
				return value.ToString("F" + accuracy);
			}
			else if (value < Amount.百万)
			{
				string temp = ((value / Amount.千).ToString("F" + (accuracy + 1)));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "K";
			}
			else if (value < Amount.十亿)
			{
				string temp = (value / Amount.百万).ToString("F" + (accuracy + 1));
				//1000/1000 = 1.000
				return Auxiliary.OmitNumberStr(accuracy, temp) + "M";
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.十亿).ToString("F" + (accuracy + 1));
				//1000/1000 = 1.000
				return Auxiliary.OmitNumberStr(accuracy, temp) + "B";
			}
			else if (value < Amount.千兆)
			{
				string temp = ((value / Amount.兆).ToString("F" + (accuracy + 1)));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "T";
			}
			else
			{
				string temp = ((value / Amount.兆).ToString("F" + (accuracy + 1)));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "T";
			}
		}
		else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseSimplified)
		{
			//万	千万
			//亿	千亿
			//兆	千兆
			//京	千京
			//垓	千垓

			if (value < Amount.万)
			{
				return value.ToString("F" + accuracy);
			}
			else if (value < Amount.千万)
			{
				string temp = (value / Amount.万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "万";
			}
			else if (value < Amount.亿)
			{
				string temp = (value / Amount.千万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千万";
			}
			else if (value < Amount.千亿)
			{
				string temp = (value / Amount.亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "亿";
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.千亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千亿";
			}
			else if (value < Amount.千兆)
			{
				string temp = (value / Amount.兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "兆";
			}
			else if (value < Amount.京)
			{
				string temp = (value / Amount.千兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千兆";
			}
			else if (value < Amount.千京)
			{
				string temp = (value / Amount.京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.垓)
			{
				string temp = (value / Amount.千京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.千垓)
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "垓";
			}
			else
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.千垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "千垓";
			}
		}
		else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseTraditional)
		{
			//万	千万
			//亿	千亿
			//兆	千兆
			//京	千京
			//垓	千垓

			if (value < Amount.万)
			{
				return value.ToString("F" + accuracy);
			}
			else if (value < Amount.千万)
			{
				string temp = (value / Amount.万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "萬";
			}
			else if (value < Amount.亿)
			{
				string temp = (value / Amount.千万).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千萬";
			}
			else if (value < Amount.千亿)
			{
				string temp = (value / Amount.亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "億";
			}
			else if (value < Amount.兆)
			{
				string temp = (value / Amount.千亿).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千億";
			}
			else if (value < Amount.千兆)
			{
				string temp = (value / Amount.兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "兆";
			}
			else if (value < Amount.京)
			{
				string temp = (value / Amount.千兆).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千兆";
			}
			else if (value < Amount.千京)
			{
				string temp = (value / Amount.京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.垓)
			{
				string temp = (value / Amount.千京).ToString("F" + (accuracy + 1));
				return Auxiliary.OmitNumberStr(accuracy, temp) + "千京";
			}
			else if (new BigInteger(value.ToString("0")) < Amount.千垓)
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "垓";
			}
			else
			{
				string temp = (new BigInteger(value.ToString("0")) / Amount.千垓).ToString();
				return Auxiliary.OmitNumberStr(0, temp) + "千垓";
			}
		}
		else
		{
			throw new System.Exception();
		}
	}

	/// <summary>
	/// Coin and Diamond map to sprite labels while Cash maps to localized text; Free, Other and AD
	/// throw with the value's name.
	/// </summary>
	public static string ImageParse(Current current)
	{
		if (current == Current.Coin)
		{
			return TransferLabel.CoinSprite;
		}
		else if (current == Current.Diamond)
		{
			return TransferLabel.DiamondSprite;
		}
		else if (current == Current.Cash)
		{
			return Language.GetStr(LanguageLabel.Common__Cash);
		}
		else
		{
			throw new Exception(current.ToString());
		}
	}

	/// <summary>
	/// Null or empty gives Free; "1" to "5" give Coin, Diamond, Cash, Other and AD; any other
	/// integer throws with it as the message, and non-numeric text fails in int.Parse.
	/// </summary>
	public static Current CurrentParse(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return Current.Free;
		}
		int current = int.Parse(str);
		if (current == 1)
		{
			return Current.Coin;
		}
		else if (current == 2)
		{
			return Current.Diamond;
		}
		else if (current == 3)
		{
			return Current.Cash;
		}
		else if (current == 4)
		{
			return Current.Other;
		}
		else if (current == 5)
		{
			return Current.AD;
		}
		else
		{
			throw new System.Exception(current.ToString());
		}
	}

	/// <summary>
	/// Like the other StringTo* parsers, only null or empty returns defaultValue; any other text
	/// that does not parse throws.
	/// </summary>
	public static int StringToInt(string str, int defaultValue = 0)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		return int.Parse(str);
	}

	public static long StringToLong(string str, long defaultValue = 0)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		return long.Parse(str);
	}

	public static bool StringToBool(string str, bool defaultValue = false)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		// The value must be an integer; zero gives false and any other number, "2" included, gives
		// true, while "true" makes int.Parse throw.
		if (Convert.ToBoolean(int.Parse(str)) == true)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public static float StringToFloat(string str, float defaultValue = 0)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		return float.Parse(str);
	}

	public static double StringToDouble(string str, double defaultValue = 0)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		return double.Parse(str);
	}

	public static Vector3 StringToVector(char seperateChar, string str, Vector3 defaultValue = default)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		string[] strs = str.Split(seperateChar);
		// Two parts become a Vector2, which converts to a Vector3 with z set to 0; a count other
		// than 2 or 3 is logged and then throws.
		if (strs.Length == 2)
		{
			return new Vector2
			{
				x = float.Parse(strs[0]),
				y = float.Parse(strs[1])
			};
		}
		else if (strs.Length == 3)
		{
			return new Vector3
			{
				x = float.Parse(strs[0]),
				y = float.Parse(strs[1]),
				z = float.Parse(strs[2])
			};
		}
		else
		{
			Debug.Log(str);
			throw new System.Exception();
		}
	}

	/// <summary>
	/// An empty or null string returns defaultValue, which is null unless given, so callers may get
	/// null instead of an empty list.
	/// </summary>
	public static List<int> StringToInts(char seperateChar, string str, List<int> defaultValue = null)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		string[] strs = str.Split(seperateChar);
		List<int> ints = new List<int>();
		for (int i = 0; i < strs.Length; i++)
		{
			ints.Add(int.Parse(strs[i]));
		}
		return ints;
	}

	public static List<string> StringToStrings(char seperateChar, string str, List<string> defaultValue = null)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		string[] strs = str.Split(seperateChar);
		List<string> ints = new List<string>();
		for (int i = 0; i < strs.Length; i++)
		{
			ints.Add((strs[i]));
		}
		return ints;
	}

	/// <summary>
	/// Unlike the sibling parsers, defaultValue has no default, so every caller must pass one.
	/// </summary>
	public static List<double> StringToDoubles(char seperateChar, string str, List<double> defaultValue)
	{
		if (string.IsNullOrEmpty(str))
		{
			return defaultValue;
		}
		string[] strs = str.Split(seperateChar);
		List<double> ints = new List<double>();
		for (int i = 0; i < strs.Length; i++)
		{
			ints.Add(double.Parse(strs[i]));
		}
		return ints;
	}

	/// <summary>
	/// Both ends are included, so (2, 4) gives [2, 3, 4]; a start above the end gives an empty
	/// list.
	/// </summary>
	public static List<int> StartEndIndexToInts(int startIndex, int endIndex)
	{
		List<int> ints = new List<int>();
		for (int i = startIndex; i <= endIndex; i++)
		{
			ints.Add(i);
		}
		return ints;
	}

	/// <summary>
	/// Every value is followed by a space, so [1, 2] gives "1 2 " with a trailing space.
	/// </summary>
	public static string IntsToString(List<int> ints)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < ints.Count; i++)
		{
			sb.Append(ints[i] + " ");
		}
		return sb.ToString();
	}
}
