/*
 * Pushes the Remember panel through MainPanelManager whenever the attached button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RememberButton : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(PushRememberPanel);
    }

    private void PushRememberPanel()
    {
        MainPanelManager.Instance.PushPanel(UIPanelType.Remember);
    }
}
