/*
 * Drives a main menu with options, scores and help panels and keeps the options in PlayerPrefs.
 * Start loads each saved setting into its widget, or saves the widget's current value when no key
 * exists yet. OnEnable attaches the handlers: menu buttons play rotate animations to swap panels,
 * popups and the checkbox write their values back, and the name field updates PlayerControl.Name
 * and shows a message.
 */
using UnityEngine;

public class GUIControl : MonoBehaviour {
    /// <summary>
    /// Set by the options, scores and help handlers and read by BackButtonCallBack to know which
    /// panel to rotate out.
    /// </summary>
    private GameObject currentActivePanel;
    
    
    public GameObject MainPanel;
    public GameObject StartButton;
    public GameObject OptionsButton;
    public GameObject ScoresButton;
    public GameObject HelpButton;
    
    public GameObject OptionsPanel;
    public GameObject DifficultyPopUpList;
    public GameObject GraphicsPopUpList;
    public GameObject SoundsCheckbox;
    public GameObject OptionsBackButton;
    
    public GameObject ScoresPanel;
    public GameObject ScoresBackButton;
    
    public GameObject HelpPanel;
    public GameObject HelpBackButton;

    public GameObject InputControl;

    public GameObject InfoMessageButton;
    public MessageControl InfoMessageControl;
    void Start()
    {
        if (PlayerPrefs.HasKey("Graphics Quality"))
        {
            GraphicsPopUpList.GetComponent<UIPopupList>().selection = PlayerPrefs.GetString("Graphics Quality");
        }
        else
        {
            PlayerPrefs.SetString("Graphics Quality", GraphicsPopUpList.GetComponent<UIPopupList>().selection);
        }

        if (PlayerPrefs.HasKey("Difficulty Level"))
        {
            DifficultyPopUpList.GetComponent<UIPopupList>().selection = PlayerPrefs.GetString("Difficulty Level");
        }
        else
        {
            PlayerPrefs.SetString("Difficulty Level", DifficultyPopUpList.GetComponent<UIPopupList>().selection);
        }
        if (PlayerPrefs.HasKey("Sounds Enabled"))
        {
            // The flag is stored with bool.ToString(), so it is "True" or "False" and case is
            // ignored here; any other text leaves the box unchecked.
            if (string.Equals(PlayerPrefs.GetString("Sounds Enabled"), "true", System.StringComparison.OrdinalIgnoreCase))
            {
                SoundsCheckbox.GetComponent<UICheckbox>().isChecked = true;
            }
            else
            {
                SoundsCheckbox.GetComponent<UICheckbox>().isChecked = false; 
            }
        }
        else
        {
            // Saves the checkbox's scene default so later runs find the key.
            PlayerPrefs.SetString("Sounds Enabled", SoundsCheckbox.GetComponent<UICheckbox>().isChecked.ToString());
        }
    }
	void OnEnable()
    {
        UIEventListener.Get(StartButton).onClick += StartButtonCallBack;
        UIEventListener.Get(OptionsButton).onClick += OptionsButtonCallBack;
        UIEventListener.Get(ScoresButton).onClick += ScoresButtonCallBack;
        UIEventListener.Get(HelpButton).onClick += HelpButtonCallBack;

        UIEventListener.Get(OptionsBackButton).onClick += BackButtonCallBack;
        UIEventListener.Get(ScoresBackButton).onClick += BackButtonCallBack;
        UIEventListener.Get(HelpBackButton).onClick += BackButtonCallBack;

        UIEventListener.Get(InputControl).onSubmit += OnInputControlSubmit;

        UIEventListener.Get(DifficultyPopUpList).onSelect += OnSelect;
        UIEventListener.Get(GraphicsPopUpList).onSelect += OnSelect;

        UIEventListener.Get(SoundsCheckbox).onClick += SoundCheckBoxHandler;

        

        UIEventListener.Get(InfoMessageButton).onClick += OnInfoMessageButtonClick;
        
    }
    void SoundCheckBoxHandler(GameObject go)
    {
        Debug.Log("activated: " + go.GetComponent<UICheckbox>().isChecked);
        // Both branches write the same value, so the key is set whether or not it existed.
        if (PlayerPrefs.HasKey("Sounds Enabled"))
        {
            PlayerPrefs.SetString("Sounds Enabled", go.GetComponent<UICheckbox>().isChecked.ToString());
        }
        else
        {
            PlayerPrefs.SetString("Sounds Enabled", go.GetComponent<UICheckbox>().isChecked.ToString());
        }
    }
    void OnSelect(GameObject go, bool selected)
    {
        // Saves when the popup loses selection; its object name picks the key, and popups with
        // other names save nothing.
        if (!selected)
        {
            if (go.name == "Graphics")
            {
                PlayerPrefs.SetString("Graphics Quality", go.GetComponent<UIPopupList>().selection);
            }
            else if (go.name == "Difficulty")
            {
                PlayerPrefs.SetString("Difficulty Level", go.GetComponent<UIPopupList>().selection);
            }
        }
    }
    void OnInfoMessageButtonClick(GameObject go)
    {
        // Hides the MessageControl on the clicked button's parent, not necessarily the one in
        // InfoMessageControl.
        go.transform.parent.gameObject.GetComponent<MessageControl>().Hide();
    }
    void OnInputControlSubmit(GameObject go)
    {
        // Renames only when a saved name already exists and the text differs; without a "Player
        // Name" key, submit changes nothing.
        if (PlayerPrefs.HasKey("Player Name") && PlayerControl.Name != go.GetComponent<UIInput>().text)
        {
            PlayerPrefs.SetString("Player Name", go.GetComponent<UIInput>().text);
            // Reads the name back from PlayerPrefs so PlayerControl.Name matches what was stored.
            PlayerControl.Name = PlayerPrefs.GetString("Player Name");
            InfoMessageControl.GetComponent<MessageControl>().Message.text = "Name change to: " + PlayerControl.Name;
            InfoMessageControl.GetComponent<MessageControl>().Show();
        }
    }
	void StartButtonCallBack(GameObject go)
    {
        
    }
    void OptionsButtonCallBack(GameObject go)
    {
        // Each panel is animated through its parent: the main menu rotates out and the chosen
        // panel rotates in.
        MainPanel.transform.parent.animation.Play("MenuRotateHide");
        OptionsPanel.transform.parent.animation.Play("MenuRotateShow");
        currentActivePanel = OptionsPanel;
    }
    void ScoresButtonCallBack(GameObject go)
    {
        MainPanel.transform.parent.animation.Play("MenuRotateHide");
        ScoresPanel.transform.parent.animation.Play("MenuRotateShow");
        currentActivePanel = ScoresPanel;
    }
    void HelpButtonCallBack(GameObject go)
    {
        MainPanel.transform.parent.animation.Play("MenuRotateHide");
        HelpPanel.transform.parent.animation.Play("MenuRotateShow");
        currentActivePanel = HelpPanel;
    }
    void BackButtonCallBack(GameObject go)
    {
        // Reverses the last switch: the main menu rotates back in and the panel stored in
        // currentActivePanel rotates out.
        MainPanel.transform.parent.animation.Play("MenuRotateShow");
        currentActivePanel.transform.parent.animation.Play("MenuRotateHide");
    }
}
