/*
 * Disables a combo control's CanvasGroup after use and re-enables it once ComboAttackTime seconds
 * pass, with RefillBar draining from full to empty to show the wait. UsedCombo starts the
 * cooldown, Update drives ComboTimmer each frame while it runs, and OpenCombo ends it at once. The
 * same object needs a CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboAttackTimer : MonoBehaviour
{
    public float ComboAttackTime;
    public Image RefillBar;
    private float currentTime;
    private bool CanComboAttack = true;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update() {
        if (!CanComboAttack) {
            gameObject.GetComponent<CanvasGroup>().interactable= false;
            gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
            ComboTimmer();
        }
    }
    private void ComboTimmer() {
        if (currentTime <= ComboAttackTime && CanComboAttack==false) {
            currentTime += Time.deltaTime;
            if (currentTime >= ComboAttackTime) {
                CanComboAttack=true;
                currentTime = 0;
                RefillBar.gameObject.SetActive(false);
                gameObject.GetComponent<CanvasGroup>().interactable = true;
                gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            // After a reset this yields 1 on a hidden bar; mid-wait, with ComboAttackTime 2 and
            // currentTime 0.5, it shows 1 - 0.25 = 0.75.
            RefillBar.fillAmount = 1-(currentTime / ComboAttackTime);
        }
    }
    public void UsedCombo(){
        CanComboAttack = false;
        RefillBar.gameObject.SetActive(true);
        RefillBar.fillAmount = 1;
       
    }
    public void OpenCombo() {
        CanComboAttack = true;
        RefillBar.gameObject.SetActive(false);
        RefillBar.fillAmount = 0;
        gameObject.GetComponent<CanvasGroup>().interactable = true;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
