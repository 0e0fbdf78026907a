/*
 * Loads assets by name through Bundle, caches them, and hands out instances from pools kept per
 * ObjType. The instancing Get overloads first ask Get(ObjType) for a parked instance. Otherwise
 * they instantiate the cached prefab and register the copy in ObjectPoolDictionary, so that Save
 * can later deactivate it and park it under the hidden ObjPool node. TransformDictionary maps node
 * names to transforms and backs the UI helpers such as SetText and the button event wrappers.
 * Asynchronous loads are queued in AsyncList, started by IAsyncLoad and finished in order by
 * IAsyncInstancitate through InstantiateList. InitAtOnce must run first to create the pool node
 * and start both coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;


// 资源管理器
public class ResourceManager : Regist
{
    // 静态引用
    public static ResourceManager Instance;
    // 资源读取协程
    public static Coroutine AsyncLoadRoutine;
    // 读取队列
    public static List<UnityAction> AsyncList = new List<UnityAction>();
    // 资源读取请求
    public static List<AssetBundleRequest> RequestList = new List<AssetBundleRequest>();
    // 资源加载协程
    public static Coroutine InstantiateRoutine;
    // 资源加载标记
    public static bool AsyncLoadFlag = false;
    // 资源加载标记
    public static bool AsyncInstantiateFlag = false;
    // 资源加载队列
    public static List<KV<AsyncRequest, UnityAction>> InstantiateList = new List<KV<AsyncRequest, UnityAction>> ();

    // Unity实例名后缀
    private static string UnityDefaultSuffix = "(Clone)";
    // 图片字典
    public static Dictionary<string, Sprite> SpriteDictionary = new Dictionary<string, Sprite>();
    // 资源字典
    public static Dictionary<string, Object> ObjectDictionary = new Dictionary<string, Object>();
    // 节点字典
    public static Dictionary<string, Transform> TransformDictionary = new Dictionary<string, Transform>();
    // 实例对象池
    public static Dictionary<ObjType, List<Transform>> ObjectPool = new Dictionary<ObjType, List<Transform>>();
    // 对象校验字典
    public static Dictionary<GameObject, ObjType> ObjectPoolDictionary = new Dictionary<GameObject, ObjType>();

    // 星星偏移最小值
    private static float StarMinOffset = -0.0001f;
    // 星星偏移最大值
    private static float StarMaxOffset = -0.001f;
    // 精灵后缀分割符为下划线
    private static char ElfSeperator = '_';
    // 精灵偏移最小值
    private static float ElfMinOffset = 0.001f;
    // 精灵偏移最大值
    private static float ElfMaxOffset = 0.100f;


    // 初始化
    public override bool InitAtOnce()
    {
        // When the base call returns true this returns true and skips all setup; otherwise it
        // registers Instance, builds the pool node, starts both coroutines and returns false.
        if (base.InitAtOnce())
        {
            return true;
        }

        // 静态引用
        Instance = this;

        // 实例对象池
        Transform object_pool_tra = new GameObject(ResourceLabel.ObjPool).transform;
        // The pool node is a child of this manager and is deactivated, so every instance Save
        // parks under it is hidden.
        object_pool_tra.parent = transform;
        object_pool_tra.SetActive(false);
        // Registering the node by name is what lets Save find it through
        // Get(ResourceLabel.ObjPool), so this must happen before any Save.
        TransformDictionary.Add(object_pool_tra.name, object_pool_tra);

        // Both coroutines run for the life of this component and talk only through the static
        // lists: IAsyncLoad starts queued loads, IAsyncInstancitate consumes finished requests.
        AsyncLoadRoutine = StartCoroutine(IAsyncLoad());
        InstantiateRoutine = StartCoroutine(IAsyncInstancitate());

        return false;
    }

    // 获取Transform
    public static T Get<T>(string goName, bool warn = true)
    {
        Transform item;
        // A found node without component T throws with the name; a missing name throws only when
        // warn is true and otherwise yields default(T).
        if (TransformDictionary.TryGetValue(goName, out item))
        {
            T item_t = item.GetComponent<T>();
            if (item_t == null)
            {
                throw new System.Exception(goName);
            }
            return item_t;
        }
        else
        {
            if (warn)
            {
                throw new System.Exception(goName);
            }
        }
        return default(T);
    }

    // 获取Transform
    public static T[] Gets<T>(string goName, bool warn = true)
    {
        Transform item;
        if (TransformDictionary.TryGetValue(goName, out item))
        {
            // Collects T from the node and all its descendants, not from the node alone.
            T[] items = item.GetComponentsInChildren<T>();
            if (items == null)
            {
                throw new System.Exception(goName);
            }
            return items;
        }
        else
        {
            if (warn)
            {
                throw new System.Exception(goName);
            }
        }
        return null;
    }

    // 获取Transform
    public static Transform Get(string goName, bool warn = true)
    {
        Transform a;
        // Same warn rule as the generic lookup: a missing name gives null when warn is false.
        if (TransformDictionary.TryGetValue(goName, out a))
        {
            return a;
        }
        else
        {
            if (warn)
            {
                throw new System.Exception(goName);
            }
        }

        return null;
    }

    // 回收实例
    public static void Save<T>(T t, bool warn = false) where T : Component
    {
        // Delegates to the GameObject overload, so the whole object, not just the component, goes
        // back to its pool.
        Save(t.gameObject, warn);
    }

    // 回收实例
    public static void Save(GameObject go, bool warn = false)
    {
        ObjType objType;
        // Only objects registered in ObjectPoolDictionary can be saved, which the instancing Get
        // overloads and AsyncLoad do when they create a pooled copy; anything else throws.
        if (!ResourceManager.ObjectPoolDictionary.TryGetValue(go, out objType))
        {
            throw new System.Exception();
        }

        List<Transform> trans;
        if (ResourceManager.ObjectPool.TryGetValue(objType, out trans))
        {
            #region 实例已是节点
            // Saving an object already in its pool list throws unless warn is true, in which case
            // the second Save is ignored.
            if (trans.Contains(go.transform))
            {
                if (warn)
                {
                    //do nothing
                }
                else
                {
                    throw new System.Exception();
                }
            }
            #endregion
            #region 实例非节点
            else
            {
                // The object is deactivated, appended so Get(ObjType) can hand it out again, and
                // moved under the hidden pool node.
                go.SetActive(false);
                trans.Add(go.transform);
                go.transform.SetParent(Get(ResourceLabel.ObjPool));
            }
            #endregion
        }
        else
        {
            // A registered object whose type has no pool list throws; those lists are created by
            // Load and AsyncLoad.
            throw new System.Exception();
        }
    }

    // 校验实例
    public static bool Contains<T>(T t) where T : Component
    {
        return Contains(t.gameObject);
    }

    // 校验实例
    public static bool Contains(GameObject go)
    {
        // Scans every pool list, so cost grows with the number of parked instances; it tells
        // whether the object is parked right now, not whether it is registered.
        foreach (var item in ObjectPool)
        {
            if (item.Value.Contains(go.transform))
            {
                return true;
            }
        }

        return false;
    }

    // 快速获取
    public static Transform Get(ObjType objType)
    {
        List<Transform> _objPool;
        // Returns null when the type has no pool list or no live entry, which makes the instancing
        // Get overloads create a new copy.
        if (ObjectPool.TryGetValue(objType, out _objPool))
        {
            for (int i = 0; i < _objPool.Count; i++)
            {
                // 获取缓存
                Transform tra = _objPool[i];

                // Destroyed entries compare equal to null under Unity's operator and are dropped
                // from the front, so the first live entry reached always sits at index 0 and
                // RemoveAt(0) removes exactly tra.
                if (tra == null)
                {
                    _objPool.RemoveAt(i);
                    i--;
                    continue;
                }

                // 重置物体参数
                tra.SetActive(true);

                // 移除对象池信息
                _objPool.RemoveAt(0);

                // 返回
                return tra.transform;
            }
        }

        return null;
    }


    // Auxiliary.SetText封装
    public static Text SetText(string goName)
    {
        Text text = Get<Text>(goName);
        // The node name doubles as the localisation key: it is combined with the UI label and
        // looked up in Language.
        text.text = Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.UI, goName));
        return text;
    }


    // Auxiliary.SetText封装
    public static Text SetText(string goName, string str)
    {
        Text text = Get<Text>(goName);
        text.text = str;

        return text;
    }

    // Auxiliary.SetSprite封装
    public static Image SetSprite(string goName, Sprite sprite)
    {
        Image image = Get<Image>(goName);
        image.sprite = sprite;
        return image;
    }

    // Auxiliary.SetActive封装
    public static Transform SetActive(string goName, bool active)
    {
        Transform tra = Get(goName);
        tra.SetActive(active);
        return tra;
    }



    // Auxiliary.SetButtonEvent封装
    public static Button SetButtonEvent(string goName, UnityAction onClick)
    {
        return Get<Button>(goName).SetButtonEvent(onClick);
    }

    // Auxiliary.AddButtonEvent封装
    public static Button AddButtonEvent(string goName, UnityAction onClick)
    {
        Button button = Get<Button>(goName);
        // Appends after the existing listeners, whereas the Push variants put the new listener
        // first.
        button.onClick.AddListener(onClick);

        return button;
    }

    // Auxiliary.PushButtonEvent封装
    public static Button PushButtonEvent(string goName, UnityAction onClick)
    {
        Button button = Get<Button>(goName);
        // A fresh event replaces the old one so the new listener runs first; the old event's
        // Invoke is then added, so earlier listeners still run after it in their own order.
        Button.ButtonClickedEvent buttonClickedEvent = button.onClick;
        button.onClick = new Button.ButtonClickedEvent();
        button.onClick.AddListener(onClick);
        button.onClick.AddListener(buttonClickedEvent.Invoke);

        return button;
    }
    // Auxiliary.AddButtonEvent封装
    public static Button AddButtonEventOnetime(string goName, UnityAction onClick)
    {
        return Get<Button>(goName).AddButtonEventOnetime(onClick);
    }

    // Auxiliary.PushButtonEvent封装
    public static Button PushButtonEventOnetime(string goName, UnityAction onClick)
    {
        Button button = Get<Button>(goName);
        // The closure reads onClick at click time, after the += has made it the combined delegate,
        // so RemoveListener removes exactly what was added below and it fires once; the forwarded
        // old listeners stay.
        onClick += delegate
        {
            button.onClick.RemoveListener(onClick);
        };
        Button.ButtonClickedEvent buttonClickedEvent = button.onClick;
        button.onClick = new Button.ButtonClickedEvent();
        button.onClick.AddListener(onClick);
        button.onClick.AddListener(buttonClickedEvent.Invoke);

        return button;
    }

    // Instantiate封装
    public static T Load<T>(string goName, Folder folder, ObjType objType = ObjType.Null) where T : Object
    {
        // 加载GameObject
        Object obj;
        // A cached object is returned without touching Bundle; the cast to T throws if the name
        // was cached earlier as an object of another type.
        if (ObjectDictionary.TryGetValue(goName, out obj))
        {
            // 同时创建对象池
            if (objType != ObjType.Null)
            {
                // Pool lists are made on both branches, so any object loaded with a type other
                // than Null has a list for Save and Get(ObjType) to use.
                ObjectPool.UniqueAdd(objType, new List<Transform>());
            }

            return (T)obj;
        }
        else
        {
            T t = Bundle.Load<T>(goName, folder);
            if (t == null)
            {
                // A missing asset throws with both the name and the folder in the message.
                throw new System.Exception(goName + " " + folder);
            }
            ObjectDictionary.Add(goName, t);

            // 同时创建对象池
            if (objType != ObjType.Null)
            {
                ObjectPool.UniqueAdd(objType, new List<Transform>());
            }

            return t;
        }
    }

    // Sprite封装
    public static Sprite LoadSprite(string goName, Folder folder)
    {
        // Only SpriteDictionary is checked here; sprites fetched through Load are cached in
        // ObjectDictionary, so a repeat call for the same name is served from there.
        if (SpriteDictionary.ContainsKey(goName))
        {
            return SpriteDictionary[goName];
        }
        else
        {
            return Load<Sprite>(goName, folder);
        }
    }

    // Instantiate封装
    public static Transform Get(string goName, Folder folder, bool compile, Transform par = null, bool worldSpace = false, ObjType objType = ObjType.Null, System.Type type = null)
    {
        Transform tra;

        // Pool first, so no prefab is instantiated while a parked copy is available; Load makes no
        // pool list for ObjType.Null, so for that type this lookup normally finds nothing.
        tra = Get(objType);
        if (tra == null)
        {
            GameObject go = Load<GameObject>(goName, folder, objType);
            go = Object.Instantiate(go, par, worldSpace);
            // Instantiate names the copy after the prefab with the Unity clone suffix; stripping
            // it keeps the name usable as a TransformDictionary key when compile is true.
            go.name = go.name.Replace(UnityDefaultSuffix, string.Empty);
            if (compile)
            {
                // CompileDic receives the instance's transform and TransformDictionary, so its
                // nodes become reachable by name through Get.
                Auxiliary.CompileDic(go.transform, TransformDictionary, true);
            }
            // 加入对象池
            if (objType != ObjType.Null)
            {
                // Registering here is what lets Save accept the instance later; Dictionary.Add
                // throws if the same GameObject is already present.
                ObjectPoolDictionary.Add(go, objType);
            }

            if (type != null)
            {
                go.AddComponent(type);
            }

            return go.transform;
        }
        else
        {
            if (compile)
            {
                Auxiliary.CompileDic(tra, TransformDictionary, true);
            }
            // For a reused copy the prefab is loaded only for its position: with worldSpace true
            // that vector becomes the world position, otherwise the local position under par.
            GameObject go = Load<GameObject>(goName, folder, objType);
            tra.SetParent(par);
            if (worldSpace)
            {
                tra.position = go.transform.position;
            }
            else
            {
                tra.localPosition = go.transform.position;
            }

            // Components are added only when absent, since a reused copy keeps any component it
            // got when first made.
            if (type != null && tra.GetComponent(type) == null)
            {
                tra.AddComponent(type);
            }

            return tra;
        }
    }

    // Instantiate封装
    public static Transform Get(string goName, Folder folder, bool compile, Transform par, Vector3 pos, ObjType objType = ObjType.Null, System.Type type = null)
    {
        Transform tra;

        tra = Get(objType);
        if (tra == null)
        {
            GameObject go = Load<GameObject>(goName, folder, objType);
            // A new copy is created at pos with identity rotation under par; a reused copy is
            // reparented and then moved to the same world position pos.
            go = Object.Instantiate(go, pos, Quaternion.identity, par);
            go.name = go.name.Replace(UnityDefaultSuffix, string.Empty);
            if (compile)
            {
                Auxiliary.CompileDic(go.transform, TransformDictionary, true);
            }
            // 加入对象池
            if (objType != ObjType.Null)
            {
                ObjectPoolDictionary.Add(go, objType);
            }

            if (type != null)
            {
                go.AddComponent(type);
            }

            return go.transform;
        }
        else
        {
            if (compile)
            {
                Auxiliary.CompileDic(tra, TransformDictionary, true);
            }
            tra.SetParent(par);
            tra.position = pos;

            if (type != null && tra.GetComponent(type) == null)
            {
                tra.AddComponent(type);
            }

            return tra;
        }
    }

    // 获取星星
    public static Star GetStar()
    {
        #region 从slot获取随机坐标
        // Picks a random slot within one page; the corner flags are computed before paging, so
        // they describe the slot's place inside the page.
        int slot_index = Random.Range(0, GardenManager.TotalSlotInOnePage);
        bool right_enable = slot_index == GardenManager.RightTopSlotIndex || slot_index == GardenManager.RightDownSlotIndex;
        bool left_enable = slot_index == GardenManager.LeftTopSlotIndex || slot_index == GardenManager.LeftDownSlotIndex;
        // Converts the in-page index into an index of the flat SlotList; for example index 3 on
        // page 2 becomes 3 + 2 * TotalSlotInOnePage.
        slot_index += Garden.CurrentPage * GardenManager.TotalSlotInOnePage;
        Slot slot = GardenManager.SlotList[slot_index];
        Vector3 target_pos = slot.transform.position;
        #endregion

        // The star is made unparented at the slot's world position, then reparented to the slot.
        Transform star_tra = Get(ResourceLabel.Star, Folder.Scene, false, null, target_pos, ObjType.Star);
        Star star_t = star_tra.GetComponent<Star>();
        star_tra.parent = slot.transform;
        // SetLZ gets -0.3 plus a random value between the two star offsets, between -0.001 and
        // -0.0001, so overlapping stars get slightly different depths.
        star_tra.SetLZ(-0.3f + Random.Range(StarMinOffset, StarMaxOffset));
        // 初始化
        if (star_t == null)
        {
            // Both branches call Init with the slot's y and the corner flags; only a copy lacking
            // Star needs AddComponent first.
            star_t = star_tra.AddComponent<Star>();
            star_t.Init(target_pos.y, right_enable, left_enable);
        }
        else
        {
            star_t.Init(target_pos.y, right_enable, left_enable);
        }

        return star_t;
    }

    // 获取广告宝箱
    public static ADChest GetADChest()
    {
        // Parented to the slot page with worldSpace true; the chest script lives on the first
        // child and the search includes inactive children.
        Transform box_tra = Get(ResourceLabel.ADChest, Folder.Scene, false, Get(GardenLabel.SlotPage), true, ObjType.ADChest);
        ADChest box_t = box_tra.GetComponentInChildren<ADChest>(true);
        if (box_t == null)
        {
            box_t = box_tra.GetChild(0).AddComponent<ADChest>();
            box_t.Init(box_tra.position.y, false, false);
        }
        else
        {
            box_t.Init(box_tra.position.y, false, false);
        }

        return box_t;
    }

    // 获取休闲室宝箱
    public static PlazaRoomChest GetPlazaRoomChest(Vector3 position)
    {
        // Placed at the given position under the plaza room node; unlike the other chest, no Init
        // call is made here.
        Transform chest_tra = Get(ResourceLabel.PlazaRoomChest, Folder.Scene, false, Get(ResourceLabel.PlazaRoom), position, ObjType.PlazaRoomChest);
        PlazaRoomChest chest_t = chest_tra.GetComponentInChildren<PlazaRoomChest>(true);
        if (chest_t == null)
        {
            chest_t = chest_tra.GetChild(0).AddComponent<PlazaRoomChest>();
        }

        return chest_t;
    }



    // 获取掉落
    public static Drop GetDrop(ObjType objType)
    {
        AudioManager.PlayClip(AudioLabel.Minigame_DropAward);
        Vector3 posMin = Get(GardenLabel.Minigame_DropAward_LeftBorder).position;
        Vector3 posMax;
        if (MiniGameManager.miniGameType == MiniGameType.Memory)
        {
            posMax = Get(GardenLabel.MemoryMinigame_DropAward_RightBorder).position;
        }
        else
        {
            posMax = Get(GardenLabel.FindMinigame_DropAward_RightBorder).position;
        }
        // A random point on the segment between the left border and the right border of the
        // current minigame; for example a random value of 0.5 gives the midpoint.
        Vector3 posCenter = Vector3.Lerp(posMin, posMax, Random.Range(0f, 1f));

        Transform tra;
        // Only DropGold and DropDiamond are accepted, each adding its own Drop subclass when first
        // created; any other type throws.
        if (objType == ObjType.DropGold)
        {
            tra = Get(ResourceLabel.DropGold, Folder.Scene, false, null, posCenter, objType, typeof(DropGold));
        }
        else if (objType == ObjType.DropDiamond)
        {
            tra = Get(ResourceLabel.DropDiamond, Folder.Scene, false, null, posCenter, objType, typeof(DropDiamond));
        }
        else
        {
            throw new System.Exception();
        }

        Drop drop_t = tra.GetComponent<Drop>();
        // InitAtOnce and ResetStatus run on every call, so reused drops are prepared the same way
        // as new ones.
        drop_t.InitAtOnce();
        drop_t.ResetStatus();
        return drop_t;
    }

    // 获取Flower
    public static Flower GetFlower(FlowerInfo flowerInfo, Slot slot, bool collider)
    {
        Transform tra = Get(ResourceLabel.Flower, Folder.Scene, false, slot.transform, false, ObjType.Flower, typeof(Flower));
        // Local scale is reset to 1 on every call, whether the flower is new or reused.
        tra.localScale = new Vector3(1f, 1f, 1f);
        Flower flower_t = tra.GetComponent<Flower>();
        flower_t.InitAtOnce();
        flower_t.FlowerInfo = flowerInfo;
        flower_t.Slot = slot;
        flower_t.SetCollider(collider);

        return flower_t;
    }

    // 获取Flower
    public static Flower GetFlower(FlowerInfo flowerInfo, Transform par)
    {
        // Same as the slot overload, but Slot is not set and the collider is always turned off.
        Transform tra = Get(ResourceLabel.Flower, Folder.Scene, false, par, false, ObjType.Flower, typeof(Flower));
        tra.localScale = new Vector3(1f, 1f, 1f);
        Flower flower_t = tra.GetComponent<Flower>();
        flower_t.InitAtOnce();
        flower_t.FlowerInfo = flowerInfo;
        flower_t.SetCollider(false);

        return flower_t;
    }

    // 获取InfoBarItemValue
    public static TextPlus GetInfoItem(string infoItemName, Transform parent, ObjType objType)
    {
        Transform tra = Get(infoItemName, Folder.UI, false, parent, false, objType);
        TextPlus text = tra.GetComponent<TextPlus>();

        // When this tween finishes playing backward the text is saved to its pool, so hiding the
        // item through the tween also recycles it.
        TweenRoot tweenRoot = text.CreateTweenGra(0f, 1f, 0.25f, true, true, Curve.EaseOutQuad, false);

        tweenRoot.OnBackwardFinish = delegate
        {
            Save(text);
        };

        return text;
    }

    // 获取HudText
    public static HudText GetHudText(string str, Color color, int size, Transform posTra, Transform parTra, bool scene, float speed = 7.5f, float time = 0.5f, float stay = 0.5f)
    {
        Vector3 pos;
        if (scene)
        {
            // Scene targets are converted from world to screen coordinates before the text is
            // placed at pos.
            pos = Camera.main.WorldToScreenPoint(posTra.position);
        }
        else
        {
            pos = posTra.position;
        }
        Transform tra = Get(ResourceLabel.HudText, Folder.UI, false, parTra, pos, ObjType.HudText, typeof(HudText));
        HudText hudText_t = tra.GetComponent<HudText>();
        hudText_t.Show(str, color, size, speed, time, stay);

        return hudText_t;
    }

    // 获取Ranktem
    public static Ranktem GetRanktem(string rank, string praise, string serialNumber)
    {
        // Each row goes under its grid node, then InitAtOnce and Reset refill it, so a reused row
        // shows the new data.
        Transform tra = Get(ResourceLabel.RankItem, Folder.UI, false, Get(CanvasLabel.S_Grid), false, ObjType.RankItem, typeof(Ranktem));
        Ranktem ranktem_t = tra.GetComponent<Ranktem>();
        ranktem_t.InitAtOnce();
        ranktem_t.Reset(rank, praise, serialNumber);
        return ranktem_t;
    }

    // 获取CommentItem
    public static CommentItem GetCommentItem(string nickname, string serialNumber, string content)
    {
        Transform tra = Get(ResourceLabel.CommentItem, Folder.UI, false, Get(CanvasLabel.Q_Grid), false, ObjType.CommentItem, typeof(CommentItem));
        CommentItem commentItem_t = tra.GetComponent<CommentItem>();
        commentItem_t.InitAtOnce();
        AccountData accountData = new AccountData(nickname, serialNumber, null);
        commentItem_t.Reset(accountData, content);
        return commentItem_t;
    }

    // 获取ShowComment
    public static ShowComment GetShowComment(ShowCommentData data)
    {
        // Uses the CommentItem prefab but pools under ObjType.ShowComment, keeping these copies
        // apart from plain comment items.
        Transform tra = Get(ResourceLabel.CommentItem, Folder.UI, false, Get(CanvasLabel.Ph_Grid), false, ObjType.ShowComment, typeof(ShowComment));
        ShowComment showComment_t = tra.GetComponent<ShowComment>();
        showComment_t.InitAtOnce();
        showComment_t.Reset(data.accountData, data.content);
        return showComment_t;
    }

    // 获取精灵
    public static Transform GetElf(Flower flower, Vector4 offset, ElfType elfType)
    {
        Transform tra;
        Bounds bounds = flower.FlowerIcon.bounds;
        Vector3 pos = flower.FlowerIcon.transform.position + new Vector3(0f, 0f, -5f);
        Transform par = flower.transform;
        // The pool type is the part of the elfType name before the first underscore; for example
        // an elfType named Bee_2 maps to ObjType Bee and its prefab, while the sprite below uses
        // the full name Bee_2.
        ObjType objType = elfType.ToString().Split(ElfSeperator)[0].ToEnum<ObjType>();

        // The start is 5 units toward negative z from the icon, pulled a further 0.001 to 0.1, so
        // elves on one flower get different depths.
        pos.z -= Random.Range(ElfMinOffset, ElfMaxOffset);
        tra = Get(objType.ToString(), Folder.Scene, false, par, pos, objType);
        // The Elf script sits on the first child and is added there on first use.
        Elf elf_t = tra.GetChild(0).GetComponent<Elf>();
        if (elf_t == null)
        {
            elf_t = tra.GetChild(0).AddScript<Elf>();
        }
        tra.GetComponentInChildren<SpriteRenderer>().sprite = LoadSprite(elfType.ToString(), Folder.Atlas2);
        // Half the time the elf is turned 180 degrees about y, which mirrors it.
        if (Random.Range(0f, 1f) <= 0.5f)
        {
            tra.SetEY(180f);
        }
        else
        {
            tra.SetEY(0f);
        }

        // x is a random lerp between offset.x and offset.y times the icon's half-width; for
        // example -1, 1, half-width 0.5 and a random 0.25 give -0.25. y lerps from offset.z to
        // offset.w times the half-height.
        float posXOffset = Mathf.Lerp(offset.x * bounds.extents.x, offset.y * bounds.extents.x, Random.Range(0f, 1f));
        float posYOffset = Mathf.Lerp(offset.z, offset.w * bounds.extents.y, Random.Range(0f, 1f));
        tra.position += new Vector3(posXOffset, posYOffset, 0f);

        elf_t.ParentFlower = flower;
        elf_t.Animator.SetTrigger("Play");

        return tra;
    }

    // 获取Skill
    public static Transform GetSkillItem(SkillRoot skillRoot)
    {
        Transform tra;
        // Each skill tab has its own grid, and all four share one pool type; an unknown tab
        // throws.
        if (skillRoot.SkillTab == SkillTab.Elf)
        {
            tra = Get(ResourceLabel.SkillItem, Folder.UI, false, Get(CanvasLabel.Fd_Grid), false, ObjType.SkillItem);
        }
        else if (skillRoot.SkillTab == SkillTab.Store)
        {
            tra = Get(ResourceLabel.SkillItem, Folder.UI, false, Get(CanvasLabel.Fc_Grid), false, ObjType.SkillItem);
        }
        else if (skillRoot.SkillTab == SkillTab.Magic)
        {
            tra = Get(ResourceLabel.SkillItem, Folder.UI, false, Get(CanvasLabel.Fb_Grid), false, ObjType.SkillItem);
        }
        else if (skillRoot.SkillTab == SkillTab.Garden)
        {
            tra = Get(ResourceLabel.SkillItem, Folder.UI, false, Get(CanvasLabel.Fa_Grid), false, ObjType.SkillItem);
        }
        else
        {
            throw new System.Exception();
        }

        // The row is stored on skillRoot so that object keeps a reference to its own item.
        skillRoot.SkillItem = tra;
        return tra;
    }


    // 获取AchieveItem
    public static Transform GetAchieveItem()
    {
        Transform achieveTra = Get(ResourceLabel.AchieveItem, Folder.UI, false, Get(CanvasLabel.M_Grid), false, ObjType.AchieveItem);

        return achieveTra;
    }
    // 获取Firework
    public static ParticleSystem GetFirework(Vector3 pos)
    {
        Transform tra = Get(ResourceLabel.Firework, Folder.Effect, false, null, pos, ObjType.Firework, typeof(Effect));
        ParticleSystem ps = tra.GetComponent<ParticleSystem>();
        ps.Play();
        return ps;
    }
    // 获取LightwallUI
    public static ParticleSystem GetLightwall()
    {
        Transform tra = Get(ResourceLabel.LightwallUI, Folder.Effect, false, Get(CanvasLabel.Canvas), false, ObjType.LightwallUI, typeof(Effect));
        ParticleSystem ps = tra.GetComponent<ParticleSystem>();
        // The prefab may lack a ParticleSystem; then nothing plays and null is returned.
        if (ps != null)
        {
            ps.Play();
        }
        return ps;
    }


    // 异步加载封装
    public static void AsyncLoad<T>(string goName, Folder folder, UnityAction callback = null)
    {
        var t = new KV<AsyncRequest, UnityAction>();
        // The bundle request starts right here, not when the instancing coroutine later reaches
        // this entry.
        AssetBundleRequest request = Bundle.LoadAsync<T>(goName, folder);
        t.Key = new AsyncRequest
        {
            Request = request,
            Callback = callback
        };
        // The queued action only caches the asset by name; the callback in the key runs first, in
        // IAsyncInstancitate, and this action runs in a later delayed call.
        t.Value = delegate
        {
            ObjectDictionary.UniqueAdd(goName, request.asset);
        };

        // Having the request in RequestList holds IAsyncLoad back from starting the next queued
        // load until IAsyncInstancitate removes it.
        RequestList.Add(request);
        InstantiateList.Add(t);
    }

    // 异步加载封装
    public static void AsyncLoad(string goName, int amt, Folder folder, ObjType objType, bool ui = false, bool canvas = false, UnityAction callback = null)
    {
        var t = new KV<AsyncRequest, UnityAction>();
        AssetBundleRequest request = Bundle.LoadAsync<object>(goName, folder);
        t.Key = new AsyncRequest
        {
            Request = request,
            Callback = callback
        };
        t.Value = delegate
        {
            ObjectDictionary.UniqueAdd(goName, request.asset);

            // 同时创建对象池
            if (objType != ObjType.Null)
            {
                ObjectPool.UniqueAdd(objType, new List<Transform>());
            }

            GameObject go;
            if (ui)
            {
                go = (GameObject)Object.Instantiate(request.asset, GameObject.Find(LogoSceneLabel.ManagerGame).transform.GetChild(0).GetChild(0));
            }
            else
            {
                go = (GameObject)Object.Instantiate(request.asset);
            }
            // The copy is registered before Save, because Save throws for unregistered objects;
            // Save then deactivates it and parks it in the pool.
            ObjectPoolDictionary.Add(go, objType);
            go.name = go.name.Replace(UnityDefaultSuffix, string.Empty);
            Save(go);
            if (ui)
            {
                // For UI copies the parent is set again after Save, so the parked, inactive
                // instance sits under the UI node instead of the pool node.
                go.SetParent(GameObject.Find(LogoSceneLabel.ManagerGame).transform.GetChild(0).GetChild(0));
            }
        };

        RequestList.Add(request);
        // The same action is queued amt times against one request, so one loaded asset gives amt
        // pooled instances, each made when the entry reaches the head of InstantiateList. For
        // example, amt 3 makes three clones.
        for (int i = 0; i < amt; i++)
        {
            // Only the first entry carries the callback, so it runs once per batch rather than
            // once per copy.
            InstantiateList.Add(i == 0 ? t : new KV<AsyncRequest, UnityAction> { Key = new AsyncRequest { Request = request }, Value = t.Value });
        }
    }

    // 添加异步读取
    public static void AddAsyncLoad<T>(string goName, Folder folder, UnityAction callback = null)
    {
        // Nothing loads here: the call is wrapped and queued in AsyncList, and IAsyncLoad runs it
        // later, one entry at a time.
        AsyncList.Add(delegate
        {
            AsyncLoad<T>(goName, folder, callback);
        });
    }

    // 添加异步读取
    public static void AddAsyncLoad(string goName, int amt, Folder folder, ObjType objType, bool ui = false, bool canvas = false, UnityAction callback = null)
    {
        AsyncList.Add(delegate
        {
            AsyncLoad(goName, amt, folder, objType, ui, canvas, callback);
        });
    }


    // 停止所有异步加载
    public void StopAllAsync()
    {
        // Stops both loops; entries still in AsyncList and InstantiateList stay queued and are not
        // run.
        StopCoroutine(AsyncLoadRoutine);
        StopCoroutine(InstantiateRoutine);
    }

    // 资源读取协程
    public static IEnumerator IAsyncLoad()
    {
        while (true)
        {
            // 等待
            if (RequestList.Count > 0)
            {
                // While any request is outstanding no new load starts, which keeps bundle loads to
                // one batch at a time.
                yield return null;
            }
            // 合法性
            else if (AsyncList.Valid() && !AsyncLoadFlag)
            {
                // 标记
                AsyncLoadFlag = true;
                // AsyncLoadFlag blocks a second DelayCall until this one runs; the delayed call
                // invokes the head entry and only then removes it.
                Auxiliary.Instance.DelayCall(delegate
                {
                    AsyncLoadFlag = false;
                    AsyncList[0].SafeInvoke();
                    AsyncList.RemoveAt(0);
                }, 1);

                yield return null;
            }
            else
            {
                yield return null;
            }
        }
    }

    // 资源加载协程
    public static IEnumerator IAsyncInstancitate()
    {
        while (true)
        {
            if (AsyncInstantiateFlag)
            {
                yield return null;
            }

            // 合法性
            if (!InstantiateList.Valid())
            {
                yield return null;
                continue;
            }

            // 双帧限时
            if (Time.deltaTime > 0.333f)
            {
                // After a frame longer than 0.333 seconds an extra yield is taken before any work.
                yield return null;
            }

            // 等待
            if (!InstantiateList[0].Key.Request.isDone)
            {
                // Entries are served strictly in order: an unfinished head blocks the entries
                // behind it even if their requests are done.
                yield return null;
                continue;
            }

            // The callback runs as soon as the request finishes, before the queued action, which
            // waits for the delayed call.
            InstantiateList[0].Key.Callback.SafeInvoke();
            // Removing the request here is what lets IAsyncLoad start the next queued load.
            RequestList.Remove(InstantiateList[0].Key.Request);
            UnityAction action = InstantiateList[0].Value;
            InstantiateList.RemoveAt(0);

            // 标记
            AsyncInstantiateFlag = true;
            // The action runs and the flag is cleared in a DelayCall, and only while Logo.Complete
            // is false; otherwise neither happens and AsyncInstantiateFlag stays set.
            Auxiliary.Instance.DelayCall(delegate
            {
                if (!Logo.Complete)
                {
                    action.SafeInvoke();

                    AsyncInstantiateFlag = false;
                }
            }, 1);

            yield return null;
        }
    }
}
