/*
 * Shows an exit dialog on an "ExitApp" message by moving it to x = 2, and wires three buttons:
 * quit, dismiss, or open the build's rating page and quit. Handlers are added on enable and
 * removed on disable.
 */
using UnityEngine;

public class ExitAppDialog : MonoBehaviour {
    public GameObject YES;
    public GameObject NO;
    public GameObject RATE;
    // Use this for initialization
    void OnEnable()
    {
        Messenger.AddListener("ExitApp", OnExitApp);
        UIEventListener.Get(YES).onClick += OnYesClick;
        UIEventListener.Get(NO).onClick += OnNoClick;
        UIEventListener.Get(RATE).onClick += OnRateClick;
    }
    void OnDisable()
    {
        Messenger.RemoveListener("ExitApp", OnExitApp);
        UIEventListener.Get(YES).onClick -= OnYesClick;
        UIEventListener.Get(NO).onClick -= OnNoClick;
        UIEventListener.Get(RATE).onClick -= OnRateClick;
    }
    void OnExitApp()
    {
        Show();
    }

    void OnYesClick(GameObject go)
    {
        Application.Quit();
    }
    void OnNoClick(GameObject go)
    {
        this.Hide();
    }
    void OnRateClick(GameObject go)
    {
        Application.OpenURL(GAME.GetBuildType().GetRateURL());
        Application.Quit();
    }
    void Hide()
    {
        Vector3 pos;
        pos = new Vector3();
        pos = transform.localPosition;
        pos.x = -1000;
        transform.localPosition = pos;
        // Deactivating runs OnDisable, which removes the "ExitApp" listener, so the dialog ignores
        // that message until something reactivates it.
        gameObject.active = false;
    }
    void Show()
    {
        Vector3 pos;
        pos = new Vector3();
        pos = transform.localPosition;
        pos.x = 2;
        transform.localPosition = pos;
    }
}
