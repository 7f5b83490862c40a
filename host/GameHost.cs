/*
 * Boots the game through EngineHost and then steps it one fixed frame at a time. Boot registers
 * callbacks that fill fields on ClickGame, Hero, popup and list-item components, registers a
 * builder for the ClickGame scene, creates the singletons and loads that scene. Every later
 * command may set a touch, key or pause state first, then ticks frames of FRAME_SECONDS. Objects
 * are found by slash-separated paths over active objects only, and Show and State turn the
 * hierarchy and player data into text. s_Paused is the only state kept here, and it changes what
 * Wait does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// Plays the engine's player: builds the persistent managers and the ClickGame scene, runs frames at
/// 30 per second of game time and carries out the host's commands. Tests drive the game through it too.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// One thirtieth of a second, about 0.0333; every Tick sent from here advances game time by
    /// exactly this much, so N frames cover N/30 seconds.
    /// </summary>
    public const float FRAME_SECONDS = 1f / 30f;

    /// <summary>
    /// The same slot name goes to both Hero and HeroForDetailsPopup, so the two agree.
    /// </summary>
    private const string PICKAXE_SLOT = "pickaxe";

    /// <summary>
    /// Set by Pause and cleared by Boot; while true, Wait moves only the realtime clock and runs no
    /// frame.
    /// </summary>
    private static bool s_Paused;

    public static void Boot()
    {
        // EngineHost is reset before anything is registered with it; s_Paused lives outside
        // EngineHost, so it is cleared by hand.
        EngineHost.Reset();
        s_Paused = false;
        // Each registered callback receives a component of the given type and fills in its fields.
        EngineHost.RegisterPrefabData<ClickGame>(HandleClickGamePrefab);
        EngineHost.RegisterPrefabData<Hero>(HandleHeroPrefab);
        EngineHost.RegisterPrefabData<HeroForDetailsPopup>(h => h.pickaxeSlot = PICKAXE_SLOT);
        // Each pair names a public tk2dUIItem field and a public UpDownDisabledButton field of the
        // type, in that order.
        RegisterButtons<PopupPrivacyConfirmation>(("yesButton", "yesUpDownDisabledButton"));
        RegisterButtons<PopupPlanetProgress>(("buttonTravelToPlanetUiItem", "buttonTravelToPlanetUpDownDisabledButton"),
            ("buttonPreviousPlanetUiItem", "buttonPreviousPlanetUpDownDisabledButton"), ("buttonNextPlanetUiItem", "buttonNextPlanetUpDownDisabledButton"));
        RegisterButtons<BuyHeroSkinListItem>(("purchaseButtonUiItem", "purchaseUpDownDisabledButton"));
        RegisterButtons<LunarUpgradeListItem>(("levelUpButtonUiItem", "levelUpUpDownDisabledButton"));
        RegisterButtons<MartianUpgradeListItem>(("levelUpButtonUiItem", "levelUpUpDownDisabledButton"));
        RegisterButtons<HeroSkinListItem>(("equipButtonUiItem", "equipUpDownDisabledButton"));
        RegisterButtons<HeroPickaxeListItem>(("equipButtonUiItem", "equipUpDownDisabledButton"));
        RegisterButtons<ErrorMessageBox>(("submitBugReportButtonUiItem", "submitBugReportButton"));
        EngineHost.RegisterPrefabData<PopupDiamondStore>(HandleDiamondStorePrefab);
        // Registered under the same SceneType name that LoadScene uses below; the two strings must
        // match for the builder to be found.
        EngineHost.RegisterScene(SceneType.ClickGame.ToString(), BuildClickGameScene);

        // The persistent managers, as the game's start-up scene would have them.
        // The error handler comes first, so an error while the save loads shows its box too.
        _ = Singleton<ErrorHandler>.Instance;
        _ = Singleton<PlayerDataManager>.Instance;
        _ = Singleton<DefDataManager>.Instance;
        _ = Singleton<SceneManagerFentatra>.Instance;
        _ = Singleton<AnalyticsManager>.Instance;
        _ = Singleton<PlayFabManager>.Instance;
        _ = Singleton<AdMediationManagerBase>.Instance;
        _ = Singleton<AdGemOfferwallManager>.Instance;
        _ = Singleton<IapManager>.Instance;
        _ = Singleton<TapjoyManager>.Instance;
        _ = Singleton<GameCenterManagerAndroid>.Instance;

        // The scene name comes from the same enum value as the registration above.
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneType.ClickGame.ToString());
        // One frame runs, so the loaded scene has been ticked before the first command.
        Frames(1);
    }

    /// <summary>
    /// Builds the scene's objects: a camera object carrying Camera and tk2dCamera, and an object
    /// carrying the ClickGame component.
    /// </summary>
    private static void BuildClickGameScene()
    {
        GameObject cameras = new GameObject("Cameras");
        cameras.AddComponent<Camera>();
        cameras.AddComponent<tk2dCamera>();
        new GameObject("ClickGame").AddComponent<ClickGame>();
    }

    // The dig area: a blank placeholder has no collider size, so the scene's one is given here.
    private static void HandleClickGamePrefab(ClickGame clickGame)
    {
        GameObject area = new GameObject("dirtBlocksClickAreaUiItem");
        area.transform.SetParent(clickGame.transform);
        // TouchDigArea presses the centre computed from this size, so changing it moves every tap.
        area.AddComponent<BoxCollider>().size = new Vector3(640f, 600f, 1f);
        area.AddComponent<tk2dSlicedSprite>();
        // TouchDigArea reads this item back through ClickGame.Instance.
        clickGame.dirtBlocksClickAreaUiItem = area.AddComponent<tk2dUIItem>();
    }

    // In the prefabs a button's UI item and its disabled state sit on one object, so that a disabled
    // button takes no click; blank placeholders would make two objects.
    private static void RegisterButtons<T>(params (string item, string disabled)[] pairs) where T : Component
    {
        // The names must match public fields of T exactly; GetField returns null for any other
        // name, and the SetValue call then throws.
        EngineHost.RegisterPrefabData<T>(owner => {
            foreach ((string item, string disabled) in pairs)
            {
                GameObject button = new GameObject(item);
                button.transform.SetParent(owner.transform);
                // For ("yesButton", "yesUpDownDisabledButton") one child named yesButton gets both
                // components, and each is stored in its named field.
                typeof(T).GetField(item).SetValue(owner, button.AddComponent<tk2dUIItem>());
                typeof(T).GetField(disabled).SetValue(owner, button.AddComponent<UpDownDisabledButton>());
            }
        });
    }

    // In the prefab each offerwall button sits under the parent object that the popup shows or hides.
    private static void HandleDiamondStorePrefab(PopupDiamondStore store)
    {
        // Each parent is created fresh and then moved under the store by AddChildButton, with the
        // button beneath it, so hiding the parent hides the button as well.
        store.tapjoyParentGameObject = new GameObject("tapjoyParentGameObject");
        store.tapjoyOfferwallButtonUiItem = AddChildButton(store.tapjoyParentGameObject, store.transform, "tapjoyOfferwallButtonUiItem");
        store.adGemParentGameObject = new GameObject("adGemParentGameObject");
        store.adGemOfferwallButtonUiItem = AddChildButton(store.adGemParentGameObject, store.transform, "adGemOfferwallButtonUiItem");
    }

    /// <summary>
    /// Puts parent under owner, adds a named child under parent and returns that child's new
    /// tk2dUIItem.
    /// </summary>
    private static tk2dUIItem AddChildButton(GameObject parent, Transform owner, string name)
    {
        parent.transform.SetParent(owner);
        GameObject button = new GameObject(name);
        button.transform.SetParent(parent.transform);
        return button.AddComponent<tk2dUIItem>();
    }

    // The hero's pickaxe slot and its extra sprites, one per skin.
    private static void HandleHeroPrefab(Hero hero)
    {
        hero.pickaxeSlot = PICKAXE_SLOT;
        // List index i holds the sprite for the i-th skin in table order, which is the skin's
        // defId because rows are indexed by defId.
        hero.extraSpritesBySkinIndex = new List<DiggerExtraSprite>();
        foreach (DefHeroSkin skin in DefDataManager.Instance.GetHeroSkinDefs())
        {
            // The names come from the defId, e.g. extraSprite0, extraSprite1.
            GameObject sprite = new GameObject("extraSprite" + skin.defId);
            sprite.transform.SetParent(hero.transform);
            hero.extraSpritesBySkinIndex.Add(sprite.AddComponent<DiggerExtraSprite>());
        }
    }

    /// <summary>
    /// Each pass is one Tick; a count of zero or less runs nothing, and the loop stops as soon as a
    /// quit is requested.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count && !EngineHost.quitRequested; i++)
        {
            EngineHost.Tick(FRAME_SECONDS);
        }
    }

    public static void Wait(float seconds)
    {
        // In the background no frame runs; only the clock moves on.
        if (s_Paused)
        {
            EngineHost.AdvanceRealtime(seconds);
            return;
        }
        // The seconds are rounded to whole frames: 1.5 s gives 45 frames, while 0.01 s gives 0.3,
        // which rounds to 0 frames.
        Frames(Mathf.RoundToInt(seconds / FRAME_SECONDS));
    }

    /// <summary>
    /// Tap n runs n frames, each with a fresh Began touch at the same point.
    /// </summary>
    public static void Tap(int count)
    {
        for (int i = 0; i < count && !EngineHost.quitRequested; i++)
        {
            TouchDigArea(TouchPhase.Began);
        }
    }

    // One touch that begins in the dig area and is held there, still, for `frames` frames in all.
    public static void Hold(int frames)
    {
        for (int i = 0; i < frames && !EngineHost.quitRequested; i++)
        {
            // Hold(3) sends Began, Stationary, Stationary; Hold(1) is the same as one tap, and
            // Hold(0) runs nothing.
            TouchDigArea(i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
        }
    }

    // One frame with a touch in the given phase at the middle of the dig area.
    private static void TouchDigArea(TouchPhase phase)
    {
        // The collider must exist on the dig area's object; its size gives the offset to the
        // centre.
        tk2dUIItem area = ClickGame.Instance.dirtBlocksClickAreaUiItem;
        Vector3 size = area.GetComponent<BoxCollider>().size;
        // The transform position is taken as a corner, so with 640 x 600 the touch lands at
        // position + (320, 300).
        Vector3 point = area.transform.position + new Vector3(size.x / 2f, size.y / 2f, 0f);
        // The same fingerId 0 is used every time, so all touches read as one finger.
        EngineHost.SetTouches(new Touch { fingerId = 0, phase = phase, position = point });
        EngineHost.Tick(FRAME_SECONDS);
    }

    public static void AutoClick(bool enable)
    {
        // This needs a ClickGame in the scene, which Boot provides.
        ClickGame.Instance.EnableAutoClick(enable);
        Frames(1);
    }

    public static void Click(string path)
    {
        // The object at path must carry a tk2dUIItem; the click is simulated, then one frame runs
        // so the click takes effect.
        Find(path).GetComponent<tk2dUIItem>().SimulateClick();
        Frames(1);
    }

    public static void Toggle(string path)
    {
        tk2dUIToggleButton toggle = Find(path).GetComponent<tk2dUIToggleButton>();
        // Flips the current state rather than setting a given one, so two toggles restore the
        // start.
        toggle.IsOn = !toggle.IsOn;
        Frames(1);
    }

    public static void KeyEscape()
    {
        EngineHost.SetKeyDown(KeyCode.Escape);
        Frames(1);
    }

    public static void Pause(bool paused)
    {
        // Pausing runs no frame; resuming runs one, so the game handles the change before the next
        // command.
        s_Paused = paused;
        EngineHost.SetApplicationPaused(paused);
        if (!paused)
        {
            Frames(1);
        }
    }

    public static void Option(string option)
    {
        // Methods marked with a display name are tried before properties; the first match wins.
        foreach (MethodInfo method in typeof(SROptions).GetMethods())
        {
            SROptions.DisplayNameAttribute name = method.GetCustomAttribute<SROptions.DisplayNameAttribute>();
            if (name != null && name.Name == option)
            {
                // Invoked with no arguments, so the matched method must take no parameters.
                method.Invoke(SROptions.Current, null);
                Frames(1);
                return;
            }
        }
        // Else a property (the panel's slider) set by its own name and a value: `GameSpeed 3`.
        int space = option.LastIndexOf(' ');
        // For "GameSpeed 3" the last space is at 9, so the property is "GameSpeed" and the value
        // "3"; with no space (-1) no property is looked up.
        PropertyInfo property = space > 0 ? typeof(SROptions).GetProperty(option.Substring(0, space)) : null;
        if (property == null || !property.CanWrite)
        {
            // A missing or read-only property gets the same error as a missing name.
            throw new ArgumentException("No debug option named " + option);
        }
        // The value is parsed with the invariant culture, so "1.5" reads the same everywhere; text
        // that doesn't convert, such as "fast" for a number, throws FormatException, which Program
        // reports.
        property.SetValue(SROptions.Current, Convert.ChangeType(option.Substring(space + 1), property.PropertyType, CultureInfo.InvariantCulture));
        Frames(1);
    }

    //----------------------------------------------------------------------------------------------
    // Finding and showing objects
    //----------------------------------------------------------------------------------------------
    public static GameObject Find(string path)
    {
        // Unlike TryFind, a miss throws, so commands report a bad path instead of acting on null.
        GameObject found = TryFind(path);
        if (found == null)
        {
            throw new ArgumentException("No active object at " + path);
        }
        return found;
    }

    public static GameObject TryFind(string path)
    {
        // The first segment searches every active root object and its subtree.
        IEnumerable<GameObject> scope = EngineHost.rootObjects.Where(o => o.activeInHierarchy);
        GameObject current = null;
        // Empty segments are dropped, so "A//B" and "/A/B" both mean "A/B".
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            string name = part;
            int index = 0;
            int hash = part.LastIndexOf('#');
            // "buttonUiItem#1" picks the second match, counting from 0; since hash must be above
            // 0, a segment starting with # is a plain name, and text after # that isn't a number
            // throws FormatException.
            if (hash > 0)
            {
                name = part.Substring(0, hash);
                index = int.Parse(part.Substring(hash + 1));
            }
            // Matches come in depth-first order and include the scope object itself, because
            // Descendants yields its root first.
            List<GameObject> matches = scope.SelectMany(Descendants).Where(o => Matches(o, name)).ToList();
            // An index past the matches, including any index when nothing matches, ends the search
            // with null.
            if (index >= matches.Count)
            {
                return null;
            }
            current = matches[index];
            // The next segment searches only within the match just made.
            scope = new[] { current };
        }
        // An empty path has no segments and returns null.
        return current;
    }

    // An object and its active descendants, depth first.
    private static IEnumerable<GameObject> Descendants(GameObject root)
    {
        // The root is yielded whatever its own active flag; only its children are filtered.
        yield return root;
        foreach (Transform child in root.transform)
        {
            // An inactive child is skipped together with its whole subtree.
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            foreach (GameObject o in Descendants(child.gameObject))
            {
                yield return o;
            }
        }
    }

    private static bool Matches(GameObject o, string name)
    {
        // A segment matches an object's name or the short type name of any of its components, so
        // "ClickGame" finds the object carrying that component.
        return o.name == name || o.GetComponents<Component>().Any(c => c.GetType().Name == name);
    }

    public static string Show(string path)
    {
        StringBuilder text = new StringBuilder();
        // An empty path lists every active root; any other path must resolve, or Find throws.
        IEnumerable<GameObject> roots = string.IsNullOrEmpty(path)
            ? EngineHost.rootObjects.Where(o => o.activeInHierarchy)
            : new[] { Find(path) };
        foreach (GameObject root in roots)
        {
            AppendObject(text, root, 0);
        }
        return text.ToString();
    }

    private static void AppendObject(StringBuilder text, GameObject o, int depth)
    {
        // Each level indents by two spaces.
        text.Append(' ', depth * 2).Append(o.name);
        foreach (Component c in o.GetComponents<Component>())
        {
            // A component with nothing to report adds no bracket.
            string detail = Describe(c);
            if (detail != null)
            {
                text.Append(" [").Append(detail).Append(']');
            }
        }
        text.AppendLine();
        foreach (Transform child in o.transform)
        {
            // Inactive children and their subtrees are left out, the same rule Descendants
            // follows.
            if (child.gameObject.activeSelf)
            {
                AppendObject(text, child.gameObject, depth + 1);
            }
        }
    }

    private static string Describe(Component c)
    {
        switch (c)
        {
            case TextMeshPro label:
                // Newlines are escaped so each object stays on one output line; empty labels are
                // omitted.
                return string.IsNullOrEmpty(label.text) ? null : "text: " + label.text.Replace("\n", "\\n");
            // Cases are tried in order, so the clipped-sprite case sits above the general sprite
            // case in order to report its clip.
            case tk2dClippedSprite clipped:
                return "sprite: " + clipped.spriteName + ", clip: " + clipped.clipTopRight;
            case tk2dBaseSprite sprite:
                return string.IsNullOrEmpty(sprite.spriteName) ? null : "sprite: " + sprite.spriteName;
            case UpDownDisabledButton button:
                // Only the disabled state is shown; an enabled button adds nothing.
                return button.disabled ? "disabled" : null;
            case tk2dUIToggleButton toggle:
                return toggle.IsOn ? "on" : "off";
            case Spine.Unity.SkeletonAnimation skeleton:
                // A missing skin or track prints as empty text, because the null-conditional
                // operators give null and concatenating null adds nothing.
                return "skin: " + skeleton.skeleton.Skin?.Name + ", animation: " + skeleton.state.GetCurrent(0)?.Animation?.Name;
            default:
                return null;
        }
    }

    public static string State()
    {
        PlayerDataManager data = Singleton<PlayerDataManager>.Instance;
        StringBuilder text = new StringBuilder();
        text.AppendLine(string.Format("money: {0}, diamonds: {1}, fossils: {2}, pending fossils: {3}, rubies: {4}, moonstones: {5}, marsbars: {6}",
            data.curMoney, data.curDiamonds, data.curFossils, data.curPendingPrestigeFossils, data.curRubies, data.curMoonstones, data.curMarsbars));
        // The second line appears only while a ClickGame exists; without one, only the currency
        // line is returned.
        if (ClickGame.exists)
        {
            ClickGame game = ClickGame.Instance;
            text.AppendLine(string.Format("planet: {0} ({1}), layer: {2}, hp: {3}/{4}, click damage: {5}, dps: {6}, sleeping: {7}",
                data.activePlanetDef.defId, data.activePlanetDef.planetName, game.curLayerId,
                game.dirtLayerLogic.currentHp, game.dirtLayerLogic.maxHp, game.player.clickDamage, game.player.dps, game.heroSleeping));
        }
        return text.ToString();
    }
}
