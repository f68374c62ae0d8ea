/*
 * Controls the minimize button. The button is hidden at start and on unpause, and shown in the
 * main menu and while paused. Pressing it on Android sends the app's activity to the background
 * without closing it. Instance only searches the scene and never creates an object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ApplicationGUI : BaseClass, IPointerDownHandler, IPointerUpHandler
{
    public Button buttonMinimize;

    static private ApplicationGUI _instance = null;

    public static ApplicationGUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ApplicationGUI)) as ApplicationGUI;
            }
            return _instance;
        }
    }

    void Start()
    {
        HideMinimizeButtton();
    }

    public override void OnMainMenu()
    {
        ShowMinimizeButton();
        base.OnMainMenu();
    }

    public override void OnLevelUnpaused()
    {
        HideMinimizeButtton();
        base.OnLevelLoaded();
    }

    public override void OnLevelPaused()
    {
        ShowMinimizeButton();
        base.OnLevelPaused();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Chooses the action by the selected object's name, so the button must keep the name
        // ButtonMinimize.
        switch (eventData.selectedObject.name)
        {
            case "ButtonMinimize":
                // AndroidJavaClass works only on an Android device.
                var cActivityObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                cActivityObject.Call<bool>("moveTaskToBack", true);
                break;
            default:
                break;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        switch (eventData.selectedObject.name)
        {

            default:
                break;
        }
    }


    public void ShowMinimizeButton()
    {
        buttonMinimize.gameObject.SetActive(true);
    }

    public void HideMinimizeButtton()
    {
        buttonMinimize.gameObject.SetActive(false);
    }






}
