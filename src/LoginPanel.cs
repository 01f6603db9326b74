/*
 * Drives the login screen: Start finds the LoginButton, Enter and Loading children and wires their
 * buttons. StartLogin fades the login text out and the Enter text in, and the Enter button takes
 * taps only after that fade. Tapping Enter fades it out and then asks LoginPanelManager to load
 * the main scene. StartLoginAsync only sets a flag that Update consumes on its next frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoginPanel : MonoBehaviour
{
    private Transform loginButton;
    private Transform enter;
    private Transform loading;
    private bool loginAsync;
    private UserData userData;

    // Use this for initialization
    private void Start()
    {
        // Each named child must exist under this panel, or Find returns null and Start throws.
        loginButton = transform.Find("LoginButton").transform;
        enter = transform.Find("Enter").transform;
        loading = transform.Find("Loading").transform;
        loginButton.GetComponent<Button>().onClick.AddListener(ShowRegisterPage);
        enter.Find("Button").GetComponent<Button>().onClick.AddListener(EnterMainScene);
    }

    private void Update()
    {
        // The flag is cleared before StartLogin runs, so one request starts the tweens only once.
        if (loginAsync)
        {
            loginAsync = false;
            StartLogin();
        }
    }

    private void ShowRegisterPage()
    {
        LoginPanelManager.Instance.ShowRegisterPage();
    }

    public void StartLogin()
    {
        loginButton.GetComponent<Text>().DOFade(0, 0.3f);
        // raycastTarget is turned on in the fade's completion callback, so taps during the
        // 0.3-second fade don't reach the button.
        enter.GetComponent<Text>().DOFade(0.7058824f, 0.3f).OnComplete(delegate
        {
            enter.Find("Button").GetComponent<Image>().raycastTarget = true;
        });
    }

    private void EnterMainScene()
    {
        // One tap is enough: the button stops taking taps while the scene loads.
        enter.Find("Button").GetComponent<Image>().raycastTarget = false;
        enter.GetComponent<Text>().DOFade(0, 0.3f).OnComplete(delegate { LoginPanelManager.Instance.EnterMainScene(); });
    }

    public void ShowLoadingImage(float alpha)
    {
        // Keeps the image white and varies only its opacity.
        loading.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
    }

    public void StartLoginAsync()
    {
        loginAsync = true;
    }

    public void ConnectFail()
    {
        // Hides the login button and fades in the failure text.
        loginButton.gameObject.SetActive(false);
        transform.Find("ConnectFailText").GetComponent<Text>().DOFade(0.7058824f, 0.3f);
    }

    public void ConnectSuccess()
    {
        loginButton.gameObject.SetActive(true);
    }
}
