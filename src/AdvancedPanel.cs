/*
 * Routes pointer releases on this panel by the selected object's name: only RestorePurchasesButton
 * acts, calling the purchaser's RestorePurchases; any other release is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdvancedPanel : MonoBehaviour, IPointerUpHandler
{

    public Button restorePurchasesButton;

    #region IPointerUpHandler Members
    public void OnPointerUp(PointerEventData eventData)
    {
        switch (eventData.selectedObject.name)
        {
            case "RestorePurchasesButton":
                GameController.Instance.purchaser.RestorePurchases();
                break;
            default:

                break;
        }
    }
    #endregion
}
