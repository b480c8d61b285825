/*
 * Controls a trophy box. Each button in Btns or stripBgBtn opens the box and unlocks the trophy at
 * the same index, and the close button hides the box and re-enables Btns. The four arrays are
 * matched by index, so stripBgBtn, Trophies and TrophiesBox need at least as many entries as Btns.
 */
using UnityEngine;

public class PPBox : MonoBehaviour
{
	public GameObject ppbox;
	public UIButton[] Btns;
	public UIButton closeBtn;
	public UIStateToggleBtn[] Trophies;
	public GameObject[] TrophiesBox;
	public UIStateToggleBtn[] stripBgBtn;

    protected void Start()
    {
        // Listeners are attached one second after Start, through Invoke by method name.
        Invoke("addEventListener", 1);
    }

    private void addEventListener()
    {
        for (var i = 0; i < Btns.Length; i++)
        {
            // Data carries the array index that the handlers cast back to int to pick a trophy.
            Btns[i].Data = i;
            Btns[i].SetValueChangedDelegate(BtnSelected);
            stripBgBtn[i].Data = i;
            stripBgBtn[i].SetValueChangedDelegate(_stripBtnSelected);
        }

        closeBtn.SetValueChangedDelegate(BoxClose);
    }

    private void BoxClose(IUIObject Control)
    {
        for (var i = 0; i < Btns.Length; i++)
            Btns[i].controlIsEnabled = true;

        HideMe();
    }

    private void HideMe()
    {
        // Sets x to 13000, which the open handlers put back to 0. Trophy boxes get world z -5,
        // while ShowTrophies sets local z -0.01.
        ppbox.transform.position = new Vector3(13000, ppbox.transform.position.y, ppbox.transform.position.z);
        for (var i = 0; i < TrophiesBox.Length; i++)
        {
            TrophiesBox[i].transform.position = new Vector3(TrophiesBox[i].transform.position.x, TrophiesBox[i].transform.position.y, -5);
        }
    }

    void BtnSelected(IUIObject Control)
    {
		UIButton b = Control as UIButton;
        for (int i = 0; i < Btns.Length; i++)
        {
            // Every main button stays disabled until BoxClose; strip buttons open the box without
            // disabling them.
            Btns[i].controlIsEnabled = false;
        }
        ppbox.transform.position = new Vector3(0, ppbox.transform.position.y, ppbox.transform.position.z);

        ShowTrophies((int)(b.Data));
    }

	void ShowTrophies (int i)
	{
		Trophies[i].SetToggleState("unlocked");
		TrophiesBox[i].transform.localPosition = new Vector3(TrophiesBox[i].transform.localPosition.x, TrophiesBox[i].transform.localPosition.y, -0.01f);
        // Once set to unlocked, the trophy button is disabled so it cannot be toggled again.
        Trophies[i].controlIsEnabled = false;
    }

	void _stripBtnSelected(IUIObject Control)
	{
		UIStateToggleBtn b = Control as UIStateToggleBtn;
		ppbox.transform.position = new Vector3(0, ppbox.transform.position.y, ppbox.transform.position.z);
		ShowTrophies((int)(b.Data));
	}
}
