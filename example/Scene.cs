// The host's part, as the Unity editor would hold it: the main scene and the panel prefabs, built from the game's
// own classes. A serialized field that nothing below sets gets a child object named after it (Fill).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the scene in two halves: panel prefabs under a hidden holder, each registered with
/// PlayerLoop under its Resources path, then the Main object with the guide, the reward effect and
/// the panel parent. Each builder wires buttons and fields by hand first and calls FillAll last,
/// since Fill only touches fields that are still null.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Transform of the inactive "Prefabs" holder; Load sets it before any builder runs, because
    /// Panel and the ColorData prefab are parented to it.
    /// </summary>
    static Transform prefabs;

    /// <summary>A new scene: the player's data in dataPath, the device's language and screen.</summary>
    public static void Load(string dataPath, SystemLanguage language, int width = 1080, int height = 1920)
    {
        // The loop is reset, and the data path, language and screen size are set, before any game
        // component is created or activated, so components that read these values when they wake
        // see this scene's values.
        PlayerLoop.Reset();
        Application.persistentDataPath = dataPath;
        AppConst.language = language;
        Screen.width = width;
        Screen.height = height;

        var holder = new GameObject("Prefabs");
        // A child of an inactive object is inactive in the hierarchy, so the prefab panels do not
        // wake or update while they sit here.
        holder.SetActive(false);
        prefabs = holder.transform;
        BuildHome();
        BuildChoose();
        BuildSetting();
        BuildGame();
        BuildStore();
        // Tips and Alert use the same UITips layout, built as two prefabs with their own names and
        // panel names.
        BuildTips("Tips", PanelName.Tips);
        BuildTips("Alert", PanelName.Alert);
        // The Get button is added before FillAll, so only the fields still null, such as the title
        // and content texts, get placeholders.
        var award = Panel<AwardPanel>("AwardPanel", PanelName.AwardPanel);
        Btn(award.transform, "Get", award.OnClickedGet);
        FillAll(award);
        var gdpr = Panel<GDPRPanel>("GDPRPanel", PanelName.GDPRPanel);
        gdpr.gameObject.AddComponent<Canvas>();
        Btn(gdpr.transform, "Yes", gdpr.OnClickedYes);
        Btn(gdpr.transform, "No", gdpr.OnClickedNo);
        FillAll(gdpr);
        Panel<UILoadingPanel>("LoadingPanel", PanelName.LoadingPanel).gameObject.AddComponent<Canvas>();
        // ColorData is registered at Prefab/ColorData and carries its default CenterColor array.
        PlayerLoop.RegisterPrefab(PathExtension.PathE.toPrefabPath("ColorData"), Add<ColorData>(prefabs, "ColorData").gameObject);

        var main = new GameObject("Main", true);
        // Main stays inactive while its components are added and wired, and is activated only
        // after everything below is set.
        main.SetActive(false);
        main.AddComponent<MainMono>();
        var guide = main.AddComponent<NoviceGuide>();
        guide.obj_guide = Obj("Guide", main.transform);
        Fill(guide, guide.obj_guide.transform);
        // The Finish button gets two listeners: FinishGuide from Btn, then CloseGuide added after
        // it.
        Btn(guide.obj_guide.transform, "Finish", guide.FinishGuide).GetComponent<Button>().onClick.AddPersistentListener((Action)guide.CloseGuide);
        Btn(guide.obj_guide.transform, "Close", guide.CloseGuide);
        var effect = main.AddComponent<GetItemsEffct>();
        effect.obj_eff = Obj("Reward", main.transform);
        Fill(effect, effect.obj_eff.transform);
        var parent = new GameObject("PanelParent", true);
        parent.AddComponent<Canvas>();
        ((RectTransform)parent.transform).sizeDelta = new Vector2(width, height);
        main.SetActive(true);
        // One frame of 1/30 s runs before Load returns, so Main's components have woken and
        // started before the first command.
        PlayerLoop.RunFrame(1 / 30f);
    }

    static void BuildHome()
    {
        var home = Panel<HomePanel>("HomePanel", PanelName.HomePanel);
        // Buttons go under Content rather than the panel root, so they share its screen scaling
        // and notch margin.
        var content = Content(home);
        Btn(content, "Play", home.OnClickedPlay);
        AddBtn<GameSetting>(content, "Setting", c => c.OnClickedSetting);
        AddBtn<OpenStore>(content, "Store", c => c.OnClickedOpenStore);
        AddBtn<GameVolume>(content, "Volume", c => c.OnClickedVolume);
        // Setting obj_share and obj_rate to the button objects here keeps FillAll from making
        // empty placeholders for them.
        home.obj_share = AddBtn<GameShare>(content, "Share", c => c.OnClickedShare).gameObject;
        home.obj_rate = AddBtn<GameRate>(content, "Rate", c => c.OnClicked).gameObject;
        FillAll(home);
    }

    static void BuildChoose()
    {
        var choose = Panel<ChoosePanel>("ChoosePanel", PanelName.ChoosePanel);
        var content = Content(choose);
        choose.obj_type = Obj("Modes", content);
        // One item per mode before Count: four items named CLASSIC to ROUND, and clicking item i
        // calls OnClickedChooseType(i).
        var types = new GameTypeItem[(int)GameType.Count];
        for (int i = 0; i < types.Length; i++)
        {
            types[i] = Add<GameTypeItem>(choose.obj_type.transform, ((GameType)i).ToString());
            Bind(types[i].gameObject, (Action<int>)choose.OnClickedChooseType, i);
            var label = Add<Text>(types[i].transform, "name").gameObject.AddComponent<TextTool>();
            // Text id 7 + mode index is the same id GamePanel uses for the mode's name; for
            // example, EXPANSION (2) gives "9".
            label.id = (7 + i).ToString();
            label.fontname_chinese = "chinese";
            label.fontname_english = "english";
        }
        // gametypes gets the items in mode order, so an index into it matches GameType.
        Set(choose, "gametypes", types);

        var level = Add<ChooseLevel>(content, "Levels");
        var group = new GameObject("Difficulty", true).AddComponent<ToggleGroup>();
        group.transform.SetParent(level.transform, false);
        // Toggles are made in LevelConfigType order, Normal then Hard, so toggle i is difficulty
        // i; the first starts on, and every change calls UpdateLevel.
        Set(level, "toggle_Type", new[] { "Normal", "Hard" }.Select((name, i) =>
        {
            var toggle = Add<Toggle>(group.transform, name);
            toggle.group = group;
            toggle.isOn = i == 0;
            toggle.onValueChanged.AddPersistentListener((Action)level.UpdateLevel);
            return toggle;
        }).ToArray());
        // The group item and the level item inside it are made inactive and handed to their owners
        // only as objects, through obj_GroupItem and obj_levelitem.
        var groupItem = Add<LevelGroupItem>(Obj("List", level.transform).transform, "Group");
        groupItem.gameObject.SetActive(false);
        var levelItem = Add<LevelItem>(groupItem.transform, "Level");
        levelItem.gameObject.SetActive(false);
        // Greys for a locked level, written into private fields by name.
        Set(levelItem, "lock_text", new Color(0.6f, 0.6f, 0.6f));
        Set(levelItem, "lock_light", new Color(0.3f, 0.3f, 0.3f));
        Set(levelItem, "lock_case", new Color(0.5f, 0.5f, 0.5f));
        Bind(levelItem.gameObject, levelItem.OnClickedLevel);
        Set(groupItem, "obj_levelitem", levelItem.gameObject);
        Set(level, "obj_GroupItem", groupItem.gameObject);
        Set(choose, "chooseLevel", level);

        Btn(content, "Back", choose.OnClickedBack);
        AddBtn<OpenStore>(content, "Store", c => c.OnClickedOpenStore);
        // The free-ball object is itself a button whose click calls its own OnClickedGift.
        choose.getball = Add<GetBallPanel>(content, "FreeBall");
        Bind(choose.getball.gameObject, choose.getball.OnClickedGift);
        FillAll(choose);
    }

    static void BuildSetting()
    {
        var setting = Panel<SettingPanel>("SettingPanel", PanelName.SettingPanel);
        setting.obj_setting = Obj("Setting", setting.transform);
        var main = setting.obj_setting.transform;
        AddBtn<GameVolume>(main, "Volume", c => c.OnClickedVolume);
        Btn(main, "Close", setting.ClosePanel);

        var about = Add<GameAboutUs>(setting.transform, "About", false);
        about.obj_back = setting.obj_setting;
        // The chained assignment sets both about.obj_ui and setting.obj_aboutcontent to the About
        // object.
        about.obj_ui = setting.obj_aboutcontent = about.gameObject;
        // setting.obj_about holds the opener button, not the About view.
        setting.obj_about = Btn(main, "OpenAbout", about.OnClickedOpen);
        Btn(about.transform, "Phone", about.OnClickedPhone);
        Btn(about.transform, "Mail", about.OnClickedMail);
        Btn(about.transform, "Close", about.OnClickedClose);
        about.obj_qq = Btn(about.transform, "QQ", about.OnClickedQQ);
        about.obj_wechat = Btn(about.transform, "Wechat", about.OnClickedWechat);

        var cdkey = Add<GameCDKey>(setting.transform, "CDKey", false);
        cdkey.obj_back = setting.obj_setting;
        cdkey.obj_ui = setting.obj_cdkey = cdkey.gameObject;
        Btn(main, "OpenCDKey", cdkey.OnClickedOpen);
        Btn(cdkey.transform, "Ok", cdkey.OnClickedCDKEY);
        Btn(cdkey.transform, "Close", cdkey.OnClickedClose);
        // The language object gets no button; FillAll fills its fields.
        Add<GameLanguage>(main, "Language");
        FillAll(setting);
    }

    static void BuildGame()
    {
        var game = Panel<GamePanel>("GamePanel", PanelName.GamePanel);
        Btn(game.transform, "Back", game.OnClickedBack);
        Add<CenterBreak>(game.transform, "CenterBreak");
        Add<CircleControl>(game.transform, "Circles");
        game.obj_win = Obj("Win", game.transform, false);
        Add<ParticleDestroySelf>(game.obj_win.transform, "WinParticle");
        game.trailbg = Add<GameTrailBG>(game.transform, "Trails");
        // Three trail items, each inactive, each with an Animator, and all named "Trail".
        game.trailbg.alltrail = Enumerable.Range(0, 3).Select(i =>
        {
            var trail = Add<GameTrailItem>(game.trailbg.transform, "Trail", false);
            trail.gameObject.AddComponent<Animator>();
            return trail;
        }).ToArray();
        // FillAll adds the mode, level and time texts and the animator as children named after
        // their fields.
        FillAll(game);
    }

    static void BuildStore()
    {
        var store = Panel<StorePanel>("StorePanel", PanelName.StorePanel);
        store.allitem = Enumerable.Range(0, 3).Select(i =>
        {
            var item = Add<StoreItem>(store.transform, "Item");
            Bind(item.gameObject, item.OnClickedBuy);
            return item;
        }).ToArray();
        Btn(store.transform, "Close", store.ClosePanel);
        Btn(store.transform, "Rate", store.OnClickedGotoMarket);
        Btn(store.transform, "Exit", store.OnClickedExitSDK);
        // btn_playad and obj_playad refer to the same button object.
        store.btn_playad = Btn(store.transform, "PlayAd", store.OnClickedPlayAD).GetComponent<Button>();
        store.obj_playad = store.btn_playad.gameObject;
        store.obj_noad = AddBtn<GameNoAds>(store.transform, "NoAds", c => c.OnClickedCloseBanner).gameObject;
        FillAll(store);
    }

    static void BuildTips(string name, PanelName panelName)
    {
        var tips = Panel<UITips>(name, panelName);
        // FillAll must come before the binds: the btn_ fields stay null until Fill creates them,
        // and tips.btn_ok.gameObject would fail on null.
        FillAll(tips);
        tips.gameObject.AddComponent<Canvas>();
        Bind(tips.btn_ok.gameObject, tips.OnClickedOk);
        Bind(tips.btn_sure.gameObject, tips.OnClickedSure);
        Bind(tips.btn_sure2.gameObject, tips.OnClickedSure);
        Bind(tips.btn_cancle.gameObject, tips.OnClickedCancel);
        Bind(tips.btn_cancle2.gameObject, tips.OnClickedCancel);
    }

    static T Panel<T>(string name, PanelName panelName) where T : BasePanel
    {
        // Each panel is created under the prefab holder and registered at Prefab/NAME; for
        // example, "HomePanel" is registered at Prefab/HomePanel.
        var panel = Add<T>(prefabs, name);
        panel.panel_name = panelName;
        PlayerLoop.RegisterPrefab(PathExtension.PathE.toPrefabPath(name), panel.gameObject);
        return panel;
    }

    /// <summary>The panel's content, scaled to the screen and kept clear of a notch.</summary>
    static Transform Content(Component panel)
    {
        var content = Obj("Content", panel.transform);
        content.AddComponent<UISelfAdaption>();
        content.AddComponent<UIPortRange>();
        return content.transform;
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, true);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static T AddBtn<T>(Transform parent, string name, Func<T, Action> call) where T : Component
    {
        // The new component is passed to call, so the listener can be one of its own methods, such
        // as OnClickedSetting on GameSetting.
        var component = Add<T>(parent, name);
        Bind(component.gameObject, call(component));
        return component;
    }

    static GameObject Btn(Transform parent, string name, Action call) { return Bind(Obj(name, parent), call); }

    /// <summary>A button with the click sound, calling what the inspector would bind.</summary>
    static GameObject Bind(GameObject go, Delegate call, params object[] args)
    {
        // An existing Button is reused, so binding the same object twice adds a second listener
        // rather than a second Button; BtnClicked is likewise added only once.
        var button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        if (go.GetComponent<BtnClicked>() == null) go.AddComponent<BtnClicked>();
        // args are stored with the listener and passed on each click, as the mode index is in
        // BuildChoose.
        button.onClick.AddPersistentListener(call, args);
        return go;
    }

    static void Set(object target, string field, object value)
    {
        // GetField searches public and non-public instance fields; for a name with no such field
        // it returns null, and the call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static void FillAll(Component root)
    {
        // Components are filled before the children are walked, so the placeholder children Fill
        // has just added under root are visited as well.
        foreach (var c in root.GetComponents<MonoBehaviour>()) Fill(c);
        foreach (Transform child in root.transform) FillAll(child);
    }

    /// <summary>Gives each unset serialized field of an object type a child named after it (under parent, else the
    /// component's object); a field of one of the game's own components is filled in turn.</summary>
    static T Fill<T>(T component, Transform parent = null) where T : Component
    {
        // Walks the component's type and its base types while they come from the game's assembly;
        // DeclaredOnly lists each class's own fields once, including private fields of base
        // classes, and the walk stops at Unity's types.
        for (var type = component.GetType(); type.Assembly == typeof(MainMono).Assembly; type = type.BaseType)
        {
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var t = f.FieldType;
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                // Skipped: fields that are neither public nor marked SerializeField, fields
                // already set, and types other than GameObject, Sprite or a component.
                if (!serialized || f.GetValue(component) != null || !(t == typeof(GameObject) || t == typeof(Sprite) || typeof(Component).IsAssignableFrom(t)))
                    continue;
                if (t == typeof(Sprite))
                {
                    // A Sprite needs no object, so it gets a new Sprite named after the field.
                    f.SetValue(component, new Sprite { name = f.Name });
                    continue;
                }
                var go = Obj(f.Name, parent ?? component.transform);
                // A GameObject field gets the child, a Transform field its transform, and any
                // other component type a new component of that type, filled in turn with no parent
                // so its placeholders go under that child; for example, GamePanel.text_time
                // becomes a child "text_time" with a Text, whose fill adds nothing because Text is
                // not a game type.
                f.SetValue(component, t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : Fill(go.AddComponent(t)));
            }
        }
        return component;
    }
}
