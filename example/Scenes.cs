// The game's scenes, built in code: the stand-in for Unity's scene files. Each scene holds the
// objects, names, tags, children, components and inspector values that the scripts read; missing
// art is a blank placeholder.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static bool registered;

    // Registers the build's scenes once: "Splash" (0), "MainMenu" (1), "GamePlay" (2), "loadingScene" (3).
    public static void Register()
    {
        if (registered) return;
        registered = true;
        EngineHost.RegisterScene("Splash", 0, () => BuildLoader("MainMenu"));
        EngineHost.RegisterScene("MainMenu", 1, BuildMainMenu);
        EngineHost.RegisterScene("GamePlay", 2, BuildGamePlay);
        EngineHost.RegisterScene("loadingScene", 3, () => BuildLoader("GamePlay"));
    }

    // The splash and the loading screen between the prison and the city: the game's loader, the
    // intro movie, then the next scene.
    static void BuildLoader(string sceneToLoad)
    {
        Obj("SplashScreen").AddComponent<SplashScreen>().sceneToLoad = sceneToLoad;
    }

    static void BuildMainMenu()
    {
        Transform canvas = Obj("Canvas").transform;

        Obj("TimeManagement").AddComponent<TimeManagement>();

        // Each bonus button has an Image and a child Image; a click claims that bonus.
        DailyBonus dailyBonus = Obj("DailyBonus").AddComponent<DailyBonus>();
        dailyBonus.dailyBonusUIObject = Obj("DailyBonusPanel", canvas, false);
        DailyBonus.BonusType[] types =
        {
            DailyBonus.BonusType.Cash, DailyBonus.BonusType.LevelsUnlock,
            DailyBonus.BonusType.MonsterUnlock, DailyBonus.BonusType.RemoveAds,
        };
        dailyBonus.dailyBonuses = new DailyBonus.Bonus[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            int id = i;
            Button button = BtnObj("Bonus" + (i + 1), dailyBonus.dailyBonusUIObject.transform, true, () => dailyBonus.GiveBonus(id)).GetComponent<Button>();
            Img("Icon", button.transform);
            dailyBonus.dailyBonuses[i] = new DailyBonus.Bonus { bonusType = types[i], bonusAmount = 200, bonusButton = button };
        }

        GameObject removeAds = Obj("RemoveAdsCheck", canvas);
        removeAds.AddComponent<RemoveAdsCheck>();
        BtnObj("RemoveAdsBtn", removeAds.transform, true);

        PrivacyPolicyHandler privacy = Obj("PrivacyPolicyHandler").AddComponent<PrivacyPolicyHandler>();
        privacy._privacyPolicyButton = BtnObj("PrivacyPolicyButton", canvas, true, privacy.PrivacyPolicyButtonHandler);
        privacy._privacyPolicyLink = BtnObj("PrivacyPolicyLink", canvas, false, privacy.PrivacyPolicyLinkHandler);
        privacy._privacyPolicyPanel = Obj("PrivacyPolicyPanel", canvas, false);
        privacy._privacyPolicyCloseButton = BtnObj("PrivacyPolicyCloseButton", privacy._privacyPolicyPanel.transform, true,
            privacy.PrivacyPolicyCloseButtonHandler);

        // The first-time tour points at four controls of the menu, then at nothing.
        MainMenuFTUE tour = Obj("MainMenuFTUE").AddComponent<MainMenuFTUE>();
        tour.JoyStick = Rect("JoyStick", canvas, new Vector2(-300, -200), new Vector2(150, 150));
        tour.CameraRotate = Rect("CameraRotate", canvas, new Vector2(200, 0), new Vector2(300, 300));
        tour.ActionButtonClick = Rect("ActionButtonClick", canvas, new Vector2(300, -150), new Vector2(80, 80));
        tour.PerformActionButtob = Rect("PerformActionButton", canvas, new Vector2(350, -250), new Vector2(100, 100));
        tour.tutorialPanel = Obj("TutorialPanel", canvas, false);
        tour.tutorialImage = Img("TutorialImage", tour.tutorialPanel.transform);
        tour.tutorialImage.gameObject.AddComponent<Button>();
        tour.tutorialText = Txt("TutorialText", tour.tutorialPanel.transform);
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    // An object at a world position (colliders are spheres around it).
    static GameObject At(string name, Transform parent, Vector3 position, bool active = true, string tag = null)
    {
        GameObject go = Obj(name, parent, active, tag);
        go.transform.position = position;
        return go;
    }

    static RectTransform Rect(string name, Transform parent, Vector2 position, Vector2 size)
    {
        RectTransform rect = Img(name, parent).rectTransform;
        rect.anchoredPosition = position;
        rect.sizeDelta = size;
        return rect;
    }

    static Image Img(string name, Transform parent, bool active = true)
    {
        Image image = Obj(name, parent, active).AddComponent<Image>();
        image.sprite = new Sprite();
        return image;
    }

    static Text Txt(string name, Transform parent, bool active = true)
    {
        Text text = Obj(name, parent, active).AddComponent<Text>();
        text.text = "";
        return text;
    }

    // A button (Image + Button); a click runs the handlers in order, as wired in the inspector.
    static GameObject BtnObj(string name, Transform parent, bool active, params UnityAction[] onClick)
    {
        Button button = Img(name, parent, active).gameObject.AddComponent<Button>();
        foreach (UnityAction action in onClick) button.onClick.AddListener(action);
        return button.gameObject;
    }
}
