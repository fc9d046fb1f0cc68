/*
 * Builds the Game scene's objects and wires them by passing components straight into each other's
 * serialized fields. JumpCount's texts and UIDisabler share one UI parent. LevelNavigation is
 * built before GameManager so it can be handed in.
 */
using Cinemachine;
using UnityEngine;
using static Build;

/// <summary>
/// The Game scene: GameManager, JumpCount and its displays, the cameras, UIDisabler and, last,
/// LevelNavigation, which spawns the level chosen in the menu.
/// </summary>
internal static class GameScene
{
    public static void Build()
    {
        GameObject gameManager = Obj("GameManager");
        GameObject ui = Obj("UI");
        Obj("JumpCount").Add<JumpCount>("displays", new[] { Text(ui, "JumpsLeft"), Text(ui, "JumpsLeftShadow") });

        GameObject cameras = Obj("Cameras");
        CinemachineVirtualCamera cam0 = VirtualCamera(cameras, "Camera0");
        CinemachineVirtualCamera cam1 = VirtualCamera(cameras, "Camera1");
        CinemachineVirtualCamera secretCam = VirtualCamera(cameras, "SecretCamera");
        // The controller holds all three virtual cameras; playerSpawner gets the bare SpawnAnchor
        // transform, a root object at the origin.
        cameras.Add<CameraController>("cam0", cam0, "cam1", cam1, "secretCam", secretCam, "playerSpawner", Obj("SpawnAnchor").transform);

        GameObject mainCamera = MainCamera();
        // The brain and CameraEaser live on the same main camera object.
        mainCamera.Add<CameraEaser>("brain", mainCamera.Add<CinemachineBrain>());
        Obj("UIDisabler").Add<UIDisabler>("uiElements", ui);

        LevelNavigation levelNavigation = Obj("LevelNavigation").Add<LevelNavigation>("sfxSecretComplete", Clip("SecretComplete"));
        gameManager.Add<GameManager>("levelNavigation", levelNavigation);
    }

    public static CinemachineVirtualCamera VirtualCamera(GameObject parent, string name)
    {
        CinemachineVirtualCamera cam = Obj(name, parent).Add<CinemachineVirtualCamera>();
        // Gives each virtual camera a Perlin noise stage.
        cam.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        return cam;
    }

    /// <summary>
    /// The camera tagged MainCamera, with MainCamera's colour per level type.
    /// </summary>
    public static GameObject MainCamera()
    {
        // Public so MenuScene can reuse the same camera with its colour per level type.
        GameObject go = Obj("MainCamera", null, 0, 0);
        go.tag = "MainCamera";
        go.Add<MainCamera>("cam", go.Add<Camera>(),
            "aquariumColor", new Color(0.1f, 0.4f, 0.7f), "sewersColor", new Color(0.2f, 0.3f, 0.1f),
            "hellColor", new Color(0.5f, 0.1f, 0.05f), "secretColor", new Color(0.1f, 0f, 0.2f),
            "menuColor", new Color(0.05f, 0.1f, 0.2f));
        return go;
    }
}
