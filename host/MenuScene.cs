/*
 * Builds the Menu scene: managers first, then MenuController, its pages, and buttons wired by
 * persistent UnityEvent calls. Build.Call names the target method as a string. Pages are made
 * before any button, because buttons pass page components as call arguments. Each page's buttons
 * array fixes the order it navigates in. Button places each new button one unit below the previous
 * child of its page. It reads Assets.Skins and Levels.Collections, so Assets.Make must run first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using static Build;

/// <summary>
/// The Menu scene: the managers, the camera, MenuController with its main and settings pages, and a
/// LevelCollectionMenu whose buttons are clicked with the cursor.
/// </summary>
internal static class MenuScene
{
    public static void Build()
    {
        Obj("AchievementManager").Add<AchievementManager>();
        // Build.Set turns the skin list into the field's array or list type when it isn't already
        // one.
        Obj("FishSkins").Add<FishSkins>("fishSkins", Assets.Skins);
        Obj("LevelSequence").Add<LevelSequence>("collections", Levels.Collections);
        GameObject music = Obj("MusicPlayer");
        music.Add<MusicPlayer>("source", music.Add<AudioSource>(), "aquarium", Clip("MusicAquarium"), "sewers", Clip("MusicSewers"),
            "hell", Clip("MusicHell"), "secret", Clip("MusicSecret"), "menu", Clip("MusicMenu"));
        GameObject sfx = Obj("SFXPlayer");
        sfx.Add<SFXPlayer>("source", sfx.Add<AudioSource>());
        GameObject flash = Obj("Flash");
        flash.Add<Flash>("animator", flash.Add<Animator>());
        GameObject transition = Obj("Transition");
        transition.Add<Transition>("animator", transition.Add<Animator>());
        GameObject unlock = Obj("UnlockCanvas");
        unlock.Add<UnlockCanvas>("animator", unlock.Add<Animator>(), "headingDisplay", Text(unlock, "Heading"), "skinNameDisplay", Text(unlock, "SkinName"));
        // Settings starts first of the scripts that read the save: its Start loads it.
        Obj("Settings").Add<Settings>();
        // The same camera, with its level-type colours, that GameScene builds.
        GameScene.MainCamera();

        MenuController controller = Obj("MenuController").Add<MenuController>("selectSFX", Clip("Select"), "pressSFX", Clip("Press"));
        GameObject settingsObject = Obj("SettingsSelection");
        // Made early because the settings buttons target its methods.
        SettingsSelection settings = settingsObject.Add<SettingsSelection>();

        MenuPage main = Page<MenuPage>("MainPage");
        SelectionPage selection = Page<SelectionPage>("LevelSelection");
        FishSkinSelection skins = Page<FishSkinSelection>("Skins");
        MenuPage credits = Page<MenuPage>("Credits");
        MenuPage controls = Page<MenuPage>("Controls");
        MenuPage settings1 = Page<MenuPage>("Settings1");
        MenuPage settings2 = Page<MenuPage>("Settings2");
        // Set returns its target, so calls chain; settings1 and settings2 are stored apart from
        // the five main pages.
        controller.Set("mainPages", new[] { main, selection, skins, credits, controls }).Set("settingsPages", new[] { settings1, settings2 });

        // Each Call stores the controller, a method name and, for OpenPage, the page to open as
        // its argument.
        main.Set("buttons", new[]
        {
            Button(main, "Play", Call(controller, "OpenPage", selection)),
            Button(main, "SkinsButton", Call(controller, "OpenPage", skins)),
            Button(main, "CreditsButton", Call(controller, "OpenPage", credits)),
            Button(main, "ControlsButton", Call(controller, "OpenPage", controls)),
            Button(main, "SettingsButton", Call(controller, "OpenPage", settings1)),
            Button(main, "Quit", Call(controller, "CloseApplication"))
        });
        SelectionPage(selection);
        SkinsPage(skins);
        CreditsPage(credits);
        ControlsPage(controls, controller);
        SettingsPages(settings, settings1, settings2, controller);
        LevelCollectionMenu();
    }

    private static T Page<T>(string name) where T : MenuPage
    {
        GameObject page = Obj(name);
        return page.Add<T>("animator", page.Add<Animator>());
    }

    /// <summary>
    /// A button under its page: a selection marker, a label, and its press, right and left events.
    /// </summary>
    private static T Button<T>(Component page, string name, UnityEvent press = null, UnityEvent right = null, UnityEvent left = null, params object[] fields) where T : MenuButton
    {
        // The argument is read before Obj adds the child, so y is minus the page's child count
        // beforehand. On the skins page, MenuFishSpawner and MenuFloor come first, so SkinPicker
        // sits at y = -2.
        GameObject button = Obj(name, page.gameObject, 0, -page.transform.childCount);
        GameObject selection = Obj("Selected", button);
        selection.Renderer("Selection");
        Text(button, "Label", name);
        // Unset events become fresh empty UnityEvents, so each MenuButton's three events are
        // non-null; extra fields follow the four shared pairs.
        return button.Add<T>(new object[] { "selection", selection, "onButtonPress", press ?? new UnityEvent(),
            "onButtonRight", right ?? new UnityEvent(), "onButtonLeft", left ?? new UnityEvent() }.Concat(fields).ToArray());
    }

    private static MenuButton Button(Component page, string name, UnityEvent press = null, UnityEvent right = null, UnityEvent left = null)
    {
        return Button<MenuButton>(page, name, press, right, left);
    }

    /// <summary>
    /// Button 0 pages through the collections; twelve level buttons in a 4 x 3 grid, the last a boss.
    /// </summary>
    private static void SelectionPage(SelectionPage page)
    {
        // Slot 0 is PageNav; slots 1 to 12 are the level buttons.
        MenuButton[] buttons = new MenuButton[13];
        buttons[0] = Button(page, "PageNav");
        for (int i = 1; i <= 12; i++)
        {
            // Progress and Lock start at the root and are reparented after the button exists,
            // because their renderers must be passed in when Add runs.
            GameObject progress = Obj("Progress");
            GameObject shell = Obj("Shell", progress);
            GameObject pearl = Obj("SecretPearl", progress);
            GameObject locked = Obj("Lock");
            object[] fields =
            {
                "progressDisplay", progress, "shell", shell.Renderer("ShellEmpty"), "secretPearl", pearl.Renderer("PearlEmpty"),
                "lockDisplay", locked.Renderer("Lock"), "bossLevel", i == 12,
                "shells", Sprites("ShellEmpty", "ShellFinished", "ShellPerfect"), "secretPearls", Sprites("PearlEmpty", "PearlFound")
            };
            // All twelve share one OnLevelSelected call with no argument; Button's stacked y
            // position is overwritten below.
            LevelButton button = Button<LevelButton>(page, "Level" + i, Call(page, "OnLevelSelected"), null, null, fields);
            progress.transform.SetParent(button.transform, false);
            locked.transform.SetParent(button.transform, false);
            if (i == 12)
            {
                // Only the boss button, level 12, gets a counter text.
                button.Set("bossUnlockDisplay", Text(button.gameObject, "BossCounter"));
            }
            // Four columns two units apart: i = 1 gives (0, -1), i = 4 gives (6, -1), i = 5 gives
            // (0, -3), i = 12 gives (6, -5).
            button.transform.localPosition = new Vector3((i - 1) % 4 * 2, -1 - (i - 1) / 4 * 2);
            buttons[i] = button;
        }
        page.Set("buttons", buttons).Set("pageNameDisplay", Text(page.gameObject, "PageName"))
            .Set("pageNameTerms", new[] { "PageAquarium", "PageDepths" }).Set("secretDisplay", Text(page.gameObject, "SecretCount"));
    }

    /// <summary>
    /// Left and right browse the skins; the menu fish stands on a floor of its own.
    /// </summary>
    private static void SkinsPage(FishSkinSelection page)
    {
        // Six units right of the page, above MenuFloor, which is centred at (6, -1) and 10 wide;
        // placedInMenu marks this spawner as a menu one.
        GameObject spawner = Obj("MenuFishSpawner", page.gameObject, 6, 0);
        Levels.Wall(page.gameObject, "MenuFloor", 6, -1, 10, 1);
        // A single button: right shows the next skin, left the previous one, and pressing does
        // nothing.
        page.Set("buttons", new[] { Button(page, "SkinPicker", null, Call(page, "ShowNextSkin"), Call(page, "ShowPreviousSkin")) })
            .Set("fishName", Text(page.gameObject, "FishName")).Set("unlockRequirement", Text(page.gameObject, "UnlockRequirement"))
            .Set("fishRenderer", Obj("FishPreview", page.gameObject).Renderer(null))
            .Set("playerSpawner", spawner.Add<PlayerSpawner>("spriteRenderer", spawner.Renderer("Spawner"), "placedInMenu", true))
            .Set("unknownSkin", Sprite("UnknownSkin"));
    }

    private static void CreditsPage(MenuPage page)
    {
        GameObject managerObject = Obj("CreditsManager", page.gameObject);
        CreditsManager manager = managerObject.Add<CreditsManager>();
        // Two displays, at y = 1 and y = 2 on the page.
        CreditsDisplay[] displays = Enumerable.Range(1, 2).Select(i =>
        {
            GameObject display = Obj("Credit" + i, page.gameObject, 0, i);
            return display.Add<CreditsDisplay>("frame", Obj("Frame", display).Renderer("CreditFrame"),
                "iconLeft", Obj("IconLeft", display).Renderer(null), "iconRight", Obj("IconRight", display).Renderer(null),
                "textDisplay", Text(display, "CreditText"));
        }).ToArray();
        // Three entries, built directly as CreditsData objects.
        manager.Set("creditDisplays", displays).Set("creditDatas", new[]
        {
            new CreditsData { icon = Sprite("IconCode"), text = "Programming" },
            new CreditsData { icon = Sprite("IconArt"), text = "Art" },
            new CreditsData { icon = Sprite("IconMusic"), text = "Music" }
        });
        // The pager's right and left turn the credits pages; press is empty.
        page.Set("buttons", new[] { Button(page, "CreditsPager", null, Call(manager, "OpenNextPage"), Call(manager, "OpenPreviousPage")) });
    }

    /// <summary>
    /// Two control displays whose icons switch together, and a button display that cycles its
    /// sprites on its animation's event.
    /// </summary>
    private static void ControlsPage(MenuPage page, MenuController controller)
    {
        GameObject scroller = Obj("ControlsScroller", page.gameObject);
        // Each display holds its keyboard icon first and its gamepad icon second.
        scroller.Add<ControlsScroller>("sfxSwitch", Clip("Switch"), "controlDisplays", new[]
        {
            new ControlDisplay { spriteRenderer = Obj("JumpControl", scroller).Renderer(null), icons = Sprites("KeyboardJump", "GamepadJump") },
            new ControlDisplay { spriteRenderer = Obj("GhostControl", scroller).Renderer(null), icons = Sprites("KeyboardGhost", "GamepadGhost") }
        });
        GameObject buttonDisplay = Obj("ButtonDisplay", page.gameObject, 3, 0);
        Animator animator = buttonDisplay.Add<Animator>();
        animator.AddClipEvent("MultipleSprites", 1f, "SwapSprite", true);
        buttonDisplay.Add<ButtonDisplay>("buttonRenderer", buttonDisplay.Renderer(null), "animator", animator,
            "buttonSprites", Sprites("ButtonA", "ButtonB", "ButtonC"));
        // The only button, which returns to the main page on press.
        page.Set("buttons", new[] { Button(page, "ControlsBack", Call(controller, "ReturnToMainMenu")) });
    }

    /// <summary>
    /// Page 1: language, music, SFX, resolution, screen mode. Page 2: immortality, screenshake,
    /// flashes, unlock all levels, delete progress. Each page ends with a button that pages.
    /// </summary>
    private static void SettingsPages(SettingsSelection settings, MenuPage page1, MenuPage page2, MenuController controller)
    {
        MenuButton language = Button(page1, "Language", null, Call(settings, "NextLanguage"), Call(settings, "PreviousLanguage"));
        // Persistent listeners run in the order added, so each value changes before
        // ApplyAudioSettings applies it.
        MenuButton music = Button(page1, "Music", null, Call(settings, "RaiseMusicVolume").And(settings, "ApplyAudioSettings"),
            Call(settings, "LowerMusicVolume").And(settings, "ApplyAudioSettings"));
        MenuButton sfx = Button(page1, "SFX", null, Call(settings, "RaiseSFXVolume").And(settings, "ApplyAudioSettings"),
            Call(settings, "LowerSFXVolume").And(settings, "ApplyAudioSettings"));
        MenuButton resolution = Button(page1, "Resolution", null, Call(settings, "NextResolution").And(settings, "ApplyVideoSettings"),
            Call(settings, "PreviousResolution").And(settings, "ApplyVideoSettings"));
        // One event object serves press, right and left, so any of them toggles fullscreen and
        // reapplies video settings.
        UnityEvent toggleScreen = Call(settings, "ToggleFullscreen").And(settings, "ApplyVideoSettings");
        MenuButton screenMode = Button(page1, "ScreenMode", toggleScreen, toggleScreen, toggleScreen);
        // The page button comes last in each page's list.
        page1.Set("buttons", new[] { language, music, sfx, resolution, screenMode, PageButton(page1, "SettingsPage1", controller) });

        MenuButton immortality = Button(page2, "Immortality", Call(settings, "TriggerImmortality"));
        MenuButton screenshake = Button(page2, "Screenshake", Call(settings, "TriggerScreenshake"));
        MenuButton flashes = Button(page2, "Flashes", Call(settings, "TriggerFlashes"));
        MenuButton unlockAll = Button(page2, "UnlockAll", Call(settings, "TriggerUnlockAllLevels"));
        // Press calls ConfirmDeletion and left calls RevokeDeletion; right does nothing.
        MenuButton delete = Button(page2, "DeleteProgress", Call(settings, "ConfirmDeletion"), null, Call(settings, "RevokeDeletion"));
        page2.Set("buttons", new[] { immortality, screenshake, flashes, unlockAll, delete, PageButton(page2, "SettingsPage2", controller) });

        // Each value display is a child of its button. The toggles start with immortality and
        // unlock-all off, and screenshake and flashes on.
        settings.Set("spriteFalse", Sprite("ToggleOff")).Set("spriteTrue", Sprite("ToggleOn"))
            .Set("languageNativeName", Text(language.gameObject, "NativeName")).Set("languageEnglishName", Text(language.gameObject, "EnglishName"))
            .Set("musicDisplay", Text(music.gameObject, "Value")).Set("sfxDisplay", Text(sfx.gameObject, "Value"))
            .Set("resolutionDisplay", Text(resolution.gameObject, "Value")).Set("screenModeDisplay", Text(screenMode.gameObject, "Value"))
            .Set("immortalityDisplay", Obj("Toggle", immortality.gameObject).Renderer("ToggleOff"))
            .Set("screenshakeDisplay", Obj("Toggle", screenshake.gameObject).Renderer("ToggleOn"))
            .Set("flashesDisplay", Obj("Toggle", flashes.gameObject).Renderer("ToggleOn"))
            .Set("allLevelsUnlockedDisplay", Obj("Toggle", unlockAll.gameObject).Renderer("ToggleOff"))
            .Set("deleteConfirmationDisplays", Enumerable.Range(1, 3).Select(i => Obj("Step" + i, delete.gameObject).Renderer("ToggleOff")));
    }

    private static MenuButton PageButton(MenuPage page, string name, MenuController controller)
    {
        // Right moves to the next settings page, left to the previous one.
        return Button(page, name, null, Call(controller, "SettingsPageNext"), Call(controller, "SettingsPagePrevious"));
    }

    /// <summary>
    /// A button per level of collection 1, clicked through the cursor.
    /// </summary>
    private static void LevelCollectionMenu()
    {
        // Placed at x = 30, away from the pages.
        GameObject root = Obj("LevelCollectionMenu", null, 30, 0);
        LevelCollectionMenu menu = root.Add<LevelCollectionMenu>("levelCollection", Levels.Collections[0], "sfxButtonClicked", Clip("Click"));
        LevelButton[] buttons = Enumerable.Range(1, 12).Select(i =>
        {
            // -(i - 1) / 4 negates first, then truncates toward zero, so rows fall at 0, -2 and
            // -4; i = 1 gives (0, 0), i = 12 gives (6, -4).
            GameObject button = Obj("Pick" + i, root, (i - 1) % 4 * 2, -(i - 1) / 4 * 2);
            // ClickableLayer 10 is bit 1 << 10 = 1024, the mask PlayerCursor is given below.
            button.layer = ClickableLayer;
            button.Box(1, 1);
            return button.Add<LevelButton>("selection", Obj("Selected", button), "onButtonPress", new UnityEvent(),
                "onButtonRight", new UnityEvent(), "onButtonLeft", new UnityEvent());
        }).ToArray();
        // A second pass, because each press event's argument is its own button, which exists only
        // after Add returns.
        foreach (LevelButton button in buttons)
        {
            button.Set("onButtonPress", Call(menu, "OnLevelButtonClicked", button));
        }
        menu.Set("levelButtons", buttons);
        Obj("Cursor", root).Add<PlayerCursor>("clickableLayer", (LayerMask)(1 << ClickableLayer));
    }
}
