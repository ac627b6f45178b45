using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the game's buttons: while enabled, a click on the object's Button calls OnButtonClick.
/// </summary>
[RequireComponent(typeof(Button))]
public class ButtonClickHandler : MonoBehaviour
{
    public void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClick);
    }

    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(OnButtonClick);
    }

    protected virtual void OnButtonClick()
    {
    }
}
