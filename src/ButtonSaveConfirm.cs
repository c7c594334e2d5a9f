/*
 * Makes clicking this object's Button call GameMaster.save; nothing is wired when no Button is
 * attached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSaveConfirm : MonoBehaviour
{
    void Start()
    {
        Button b = GetComponent<Button>();
        if (b)
        {
            b.onClick.AddListener(confirm);
        }
    }

    public void confirm()
    {
        GameMaster.save();
    }
}
