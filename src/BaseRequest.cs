/*
 * Base for request components. Awake registers the component with RequestManager by actionCode,
 * and SendRequest passes both codes and the payload to it.
 */
using UnityEngine;

public class BaseRequest : MonoBehaviour
{
    protected Common.RequestCode requestCode;
    protected Common.ActionCode actionCode;

    public virtual void Awake()
    {
        // Subclasses set their codes before calling base.Awake; otherwise the component registers
        // under the enum's zero value.
        RequestManager.Instance.AddRequest(actionCode, this);
    }

    public virtual void SendRequest(string data)
    {
        RequestManager.Instance.SendRequest(requestCode, actionCode, data);
    }

    public virtual void OnResponse(string data)
    {
    }
}
