// The host's part: builds the two scenes and starts the player on standard input.
using Live2D.Cubism.Framework.LookAt;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        SceneManager.RegisterScene("Login", () =>
        {
            Canvas();
            new GameObject("LoginSceneFacade").AddComponent<LoginSceneFacade>();
        });
        SceneManager.RegisterScene("Main", () =>
        {
            Canvas();
            new GameObject("MainSceneFacade").AddComponent<MainSceneFacade>();
            // The Live2D model; its art is not rebuilt.
            CubismLookTarget lookTarget = new GameObject("LookTarget").AddComponent<CubismLookTarget>();
            new GameObject("Model").AddComponent<CubismLookController>().Target = lookTarget;
        });
        Player.Run("Login");
    }

    /// <summary>
    /// Sits at the centre of the screen and covers it.
    /// </summary>
    private static void Canvas()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2);
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
    }
}
