// The host's part of Unity: builds scene 0 from the game's classes as the editor scene would hold
// them. One object per game class, every public UnityEngine.Object field filled (a singleton-typed
// field gets the scene's instance; any other a new named child object, component or blank asset),
// the prefab templates with the components their users look up, and the few things the code needs
// of the scene (array lengths, shared objects, the "OX" layer, portrait photos, clip lengths).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static GameModeControl.GameMode Mode = GameModeControl.GameMode.STEAM;

    static readonly Assembly game = typeof(GameController).Assembly;

    // Row prefabs: the component their users GetComponent or SendMessage to.
    static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>
    {
        ["PhoneAppControl.ListPrefab"] = new[] { typeof(CallListButton) },
        ["MessageAppControl.ListPrefab"] = new[] { typeof(MessageListButton) },
        ["MessageAppControl.DetailPrefab"] = new[] { typeof(MessageDetailButton), typeof(LongPressEventTrigger) },
        ["ContactListControl.ListPrefab"] = new[] { typeof(ContactListButton) },
        ["ToDoAppControl.ListPrefab"] = new[] { typeof(ToDoListButton) },
        ["ToDoAppControl.DetailPrefab"] = new[] { typeof(ToDoDetailButton) },
        ["PictureAppControl.ThumnailListPrefab"] = new[] { typeof(ThumbnailButton) },
        ["LawPadControl.ListPrefab"] = new[] { typeof(LawListButton) },
        ["TimeLineControl.ListPrefab"] = new[] { typeof(UnreadNotiButton) },
        ["SavePointControl.ListPrefab"] = new[] { typeof(UnreadNotiButton) },
        ["ChattingControl.ButtonPrefab"] = new[] { typeof(ChattingDetail) },
        ["ChattingControl.InfoButtonPrefab"] = new[] { typeof(ChattingDetail) },
        ["PartitionScreenControl.ButtonPrefab"] = new[] { typeof(PartitionButton) },
        ["PartitionScreenControl.InputPrefab"] = new[] { typeof(PartitionButton) },
        ["PartitionScreenControl.PillPrefab"] = new[] { typeof(PartitionButton) },
        ["PartitionScreenControl.PillPrefabForFest"] = new[] { typeof(PartitionButton) },
    };

    // Fixed objects that carry more than their field's type.
    static readonly Dictionary<string, Type[]> extras = new Dictionary<string, Type[]>
    {
        ["PictureAppControl.BigPictureFile"] = new[] { typeof(BigPictureButton) },
        ["PictureAppControl.BigPictureDate"] = new[] { typeof(BigPictureButton) },
        ["PictureAppControl.BigPictureTitle"] = new[] { typeof(BigPictureButton) },
        ["PictureAppControl.BigPictureLoc"] = new[] { typeof(BigPictureButton), typeof(LongPressEventTrigger) },
        ["PictureAppControl.BigPictureWith"] = new[] { typeof(BigPictureButton) },
    };

    static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
    {
        ["NumSprites"] = 10, ["MusicClips"] = 6, ["AlbumImages"] = 6, ["FartClip"] = 3, ["SFXClips"] = 3,
    };

    // Objects that the scene nests inside another (CLASS or CLASS.FIELD), so they show and hide with it.
    static readonly Dictionary<string, string> nested = new Dictionary<string, string>
    {
        ["AlarmControl.OkayBigText"] = "AlarmControl.Okay", ["AlarmControl.OkaySmallText"] = "AlarmControl.OkaySmall",
        ["AlarmControl.CancelText"] = "AlarmControl.CancelSmall", ["AlarmControl.Okay"] = "AlarmControl.AlarmCV",
        ["AlarmControl.OkaySmall"] = "AlarmControl.AlarmCV", ["AlarmControl.CancelSmall"] = "AlarmControl.AlarmCV",
        ["AlarmControl.Content"] = "AlarmControl.AlarmCV", ["AlarmControl.Bar"] = "AlarmControl.AlarmCV",
        ["PhoneAppControl.ParentOfList"] = "PhoneAppControl.HistoryCV", ["ContactListControl"] = "ContactsAppControl.AppCV",
        ["TopBarControl.SKIPText"] = "TopBarControl.SkipButton",
        ["MainAppsControl"] = "GraphicController.Main1ScreenCV",
        ["ToDoAppControl.TutorialText"] = "ToDoAppControl.TutorialCV", ["ToDoAppControl.GoButton"] = "ToDoAppControl.TutorialCV",
        ["ToDoAppControl.TitleText"] = "ToDoAppControl.DetailCV", ["ToDoAppControl.ParentForDetail"] = "ToDoAppControl.DetailCV",
        ["StoreAppControl.ToDoButton"] = "StoreAppControl.ToDoRow", ["StoreAppControl.ToDoButtonText"] = "StoreAppControl.ToDoButton",
        ["StoreAppControl.FacebookButton"] = "StoreAppControl.FacebookRow", ["StoreAppControl.FacebookButtonText"] = "StoreAppControl.FacebookButton",
        ["StoreAppControl.LawButton"] = "StoreAppControl.LawRow", ["StoreAppControl.LawButtonText"] = "StoreAppControl.LawButton",
        ["StoreAppControl.TwitterButton"] = "StoreAppControl.TwitterRow", ["StoreAppControl.TwitterButtonText"] = "StoreAppControl.TwitterButton",
    };

    // Canvas groups that show from the start; every other one starts hidden, as the scene saves them.
    static readonly HashSet<string> shownGroups = new HashSet<string> { "FirstScreenCV", "FirstCV", "MainCanvasCG", "IdlePhoneScreen" };

    // Objects the scene saves inactive: the code shows them when their moment comes.
    static readonly HashSet<string> hiddenObjects = new HashSet<string> { "SettingsControl.DeviceParent", "SettingsControl.PassCodeParent", "SettingsControl.ChatCellParent" };

    static readonly string[] toggles = { "AirToggle", "BlueToggle", "LocToggle", "SFXToggle", "VibToggle" };

    static readonly Type[] notInScene = { typeof(ChatacterSetControl), typeof(EventController), typeof(MyExampleScript) };

    static Dictionary<Type, Component> singletons;
    static GameObject prefabRoot;

    public static void Build(int buildIndex)
    {
        singletons = new Dictionary<Type, Component>();
        prefabRoot = new GameObject("Prefabs");
        prefabRoot.SetActive(false);
        var ox = new GameObject("OX");

        var classes = game.GetTypes()
            .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && t.Namespace == null && IsSingleton(t) && !notInScene.Contains(t))
            .OrderBy(t => t == typeof(GameModeControl) ? 0 : t == typeof(PlayerPrefsControl) ? 1 : 2).ThenBy(t => t.Name, StringComparer.Ordinal)
            .ToList();
        foreach (var t in classes)
        {
            var go = new GameObject(t.Name);
            var c = go.AddComponent(t);
            singletons[t] = c;
            if (c is GameModeControl mode) mode.gameMode = Mode;
        }
        // The lock screen's passcode dots: the first CodeDots of the scene.
        var lockDots = new GameObject("PassCodeDots").AddComponent<CodeDots>();
        lockDots.transform.SetParent(singletons[typeof(GraphicController)].transform);

        // The partition terminal is the second home page that GraphicController brings in.
        var graphic = (GraphicController)singletons[typeof(GraphicController)];
        Fill(graphic, false);
        ((PartitionScreenControl)singletons[typeof(PartitionScreenControl)]).AppCV = graphic.Main2ScreenCV;
        foreach (var c in singletons.Values.ToList()) Fill(c, false);
        Fill(lockDots, false);

        // Components that the code looks up on their own object.
        foreach (var t in new[] { typeof(BGMController), typeof(SFXSingleTone), typeof(CameraController), typeof(MusicAppControl) })
        {
            var source = singletons[t].gameObject.AddComponent<AudioSource>();
            source.clip = Clip(t.Name + "Clip", 1f);
            if (t == typeof(MusicAppControl)) ((MusicAppControl)singletons[t]).BGMSource = source;
        }
        // The O/X marks and the report pop-up sit on the "OX" layer that MousePos maps presses into.
        var achievement = (AchievementControl)singletons[typeof(AchievementControl)];
        foreach (var mark in new Component[] { achievement.Right, achievement.Wrong, achievement.ReportCG })
            mark.transform.SetParent(ox.transform);
        // The save panel slides in and out; its rows are not faded.
        var savePanel = ((SavePointControl)singletons[typeof(SavePointControl)]).AppCV;
        savePanel.alpha = 1f;
        savePanel.interactable = savePanel.blocksRaycasts = true;
        // The top bar's ending marks are saved switched off; SetDecorations switches on those won.
        foreach (var mark in new[] { "ZeroImage", "FirstImage", "SecondImage", "ThirdImage", "FourthImage", "ThreeImage", "GeeImage", "SeventhImage", "EighthImage", "NinthImage", "TenthImage", "BreakImage" })
            ((Image)typeof(TopBarControl).GetField(mark).GetValue(singletons[typeof(TopBarControl)])).enabled = false;
        // The trophy button is saved hidden; the mobile build shows it.
        ((CloudControl)singletons[typeof(CloudControl)]).TrophyButton.SetActive(false);
        // The ending's power button shows only when an ending ends with it.
        ((EndingControl)singletons[typeof(EndingControl)]).PowerButton.enabled = false;
        // The settings switches are wired to ToggleButtonClicked(1..5).
        var settings = (SettingsControl)singletons[typeof(SettingsControl)];
        for (int i = 0; i < toggles.Length; i++)
        {
            int n = i + 1;
            ((Toggle)typeof(SettingsControl).GetField(toggles[i]).GetValue(settings)).onValueChanged.AddListener(_ => settings.ToggleButtonClicked(n));
        }
        foreach (var kv in nested) Place(kv.Key).SetParent(Place(kv.Value), false);
    }

    static Transform Place(string path)
    {
        var parts = path.Split('.');
        var owner = singletons.Values.First(c => c.GetType().Name == parts[0]);
        var o = parts.Length > 1 ? owner.GetType().GetField(parts[1]).GetValue(owner) : owner;
        return o is GameObject g ? g.transform : ((Component)o).transform;
    }

    static bool IsSingleton(Type t)
    {
        var me = t.GetField("me", BindingFlags.Public | BindingFlags.Static);
        return me != null && me.FieldType == t;
    }

    static void Fill(Component c, bool isPrefab)
    {
        var type = c.GetType();
        var cv = type.GetField("AppCV");
        Transform holder = c.transform;
        if (cv != null && cv.FieldType == typeof(CanvasGroup))
        {
            if (cv.GetValue(c) == null)
            {
                cv.SetValue(c, Child(c.transform, "AppCV").AddComponent<CanvasGroup>());
                Hide((CanvasGroup)cv.GetValue(c));
            }
            holder = ((CanvasGroup)cv.GetValue(c)).transform;
        }
        foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.DeclaringType.Assembly != game || f.GetValue(c) != null) continue;
            string key = type.Name + "." + f.Name;
            var ft = f.FieldType;
            object value = null;
            if (ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()))
            {
                arrayLengths.TryGetValue(f.Name, out int n);
                var a = Array.CreateInstance(ft.GetElementType(), n);
                for (int i = 0; i < n; i++) a.SetValue(Make(ft.GetElementType(), f.Name + i, holder, key, isPrefab, c), i);
                value = a;
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) value = Make(ft, f.Name, holder, key, isPrefab, c);
            if (value != null) f.SetValue(c, value);
        }
    }

    static UnityEngine.Object Make(Type t, string name, Transform holder, string key, bool inPrefab, Component owner)
    {
        if (singletons.TryGetValue(t, out var single)) return single;
        if (t == typeof(Sprite)) return Sprite.Create(new Texture2D(300, 400) { name = name }, new Rect(0, 0, 300, 400), new Vector2(0.5f, 0.5f));
        if (t == typeof(AudioClip)) return Clip(name, name.StartsWith("MusicClips") ? 30f : 1f);
        if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
        if (prefabs.TryGetValue(key, out var rowTypes))
        {
            var template = Child(prefabRoot.transform, name);
            foreach (var rt in rowTypes) Fill(template.AddComponent(rt), true);
            return template;
        }
        // A row with one button is that button; the partition row's Enter key and input field are its own objects.
        bool rowButton = inPrefab && typeof(Selectable).IsAssignableFrom(t)
            && owner.GetType().GetFields().Count(f => typeof(Selectable).IsAssignableFrom(f.FieldType)) == 1;
        var go = rowButton ? owner.gameObject : Child(holder, name);
        if (hiddenObjects.Contains(key)) go.SetActive(false);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
        if (typeof(Selectable).IsAssignableFrom(t) && go.GetComponent<Image>() == null) go.AddComponent<Image>();
        var comp = go.AddComponent(t);
        if (extras.TryGetValue(key, out var more)) foreach (var m in more) Fill(go.AddComponent(m), false);
        if (comp is CanvasGroup g && !shownGroups.Contains(name)) Hide(g);
        if (comp is AudioSource s) s.clip = Clip(name + "Clip", 1f);
        if (comp is TMP_InputField input) input.textComponent = Child(go.transform, "Text").AddComponent<TextMeshProUGUI>();
        if (t.Assembly == game) Fill(comp, inPrefab);
        return comp;
    }

    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    static void Hide(CanvasGroup g)
    {
        g.alpha = 0f;
        g.interactable = false;
        g.blocksRaycasts = false;
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}
