/*
 * Shows or hides an exit-fullscreen button in response to messages; clicking it broadcasts
 * "ExitFullScreen". Show and Hide move this object to x = 2 or x = -1000 and set the button's
 * active state.
 */
using UnityEngine;

public class ExitFullscreen : MonoBehaviour {
    
    public GameObject EXIT_FULLSCREEN;
    // Use this for initialization
    void OnEnable()
    {
        Messenger.AddListener("ShowExitFullscreenButton", OnShowExitFullscreenButton);
        Messenger.AddListener("HideExitFullscreenButton", OnHideExitFullscreenButton);
        // The click handler is attached and detached with this component's own enable state.
        UIEventListener.Get(EXIT_FULLSCREEN).onClick += OnClick;
    }
    void OnDisable()
    {
        Messenger.RemoveListener("ShowExitFullscreenButton", OnShowExitFullscreenButton);
        Messenger.RemoveListener("HideExitFullscreenButton", OnHideExitFullscreenButton);
        UIEventListener.Get(EXIT_FULLSCREEN).onClick -= OnClick;
    }
    void OnShowExitFullscreenButton()
    {
        Show();
    }
    void OnHideExitFullscreenButton()
    {
        this.Hide();
    }
    void OnClick(GameObject go)
    {
        Messenger.Broadcast("ExitFullScreen");
    }
    void Hide()
    {
        Vector3 pos;
        pos = new Vector3();
        pos = transform.localPosition;
        pos.x = -1000;
        transform.localPosition = pos;
        // Only the button is deactivated, not this object, so it keeps listening for the show
        // message.
        NGUITools.SetActive(EXIT_FULLSCREEN, false);
    }
    void Show()
    {
        Vector3 pos;
        pos = new Vector3();
        pos = transform.localPosition;
        pos.x = 2;
        transform.localPosition = pos;
        NGUITools.SetActive(EXIT_FULLSCREEN, true);
    }
}
