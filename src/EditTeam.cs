/*
 * Lets the player edit the name and abbreviation of the team at CONTROLLER.EditTeamIndex in
 * CONTROLLER.TeamList. EditTeamInfo fills the fields and moves the panel on screen. Saving
 * validates the input, writes it back, sets CONTROLLER.TeamEdited and returns to SquadPage, while
 * Cancel and the back key return without saving. addEventListener must be called before the
 * buttons respond.
 */
using UnityEngine;

public class EditTeam : MonoBehaviour {

	public static EditTeam instance;
    /// <summary>
    /// Set only while the panel is on screen, so BackKeySelected does nothing once HideMe has run.
    /// </summary>
    public bool BackKeyEnable;
	public UIButton SaveBtn;
    public UIButton CancelBtn;
    public SpriteText ErrorTxt;
    public UITextField TeamName;
    public UITextField TeamAbb;

    void Awake () {
        instance = this;
        HideMe();
    }
	
	public void addEventListener()
	{
		SaveBtn.SetValueChangedDelegate(SavePlayerInfo);
		CancelBtn.SetValueChangedDelegate(CancelEdit);
	}

    /// <summary>
    /// Hides the panel by moving it to CONTROLLER.HIDEPOS rather than deactivating it, so it can be
    /// shown again by later EditTeamInfo calls.
    /// </summary>
    public void HideMe()
    {
        BackKeyEnable = false;
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
    }

    public void EditTeamInfo()
    {
		ErrorTxt.Text = string.Empty;
		SetTeamInfo();

		if (GoogleAnalyticsBinder.instance != null)
		{
			GoogleAnalyticsBinder.instance.PostEvent("Edit_Team");
		}
        this.gameObject.transform.localPosition = new Vector3(0, 0, 1);
        BackKeyEnable = true;
    }

    void SetTeamInfo()
    {
        TeamName.Text = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].teamName.ToUpper();
        TeamAbb.Text = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].abbrevation.ToUpper();
    }

    public void SavePlayerInfo(IUIObject Control)
    {
		bool checkError = true;
		bool specialCharacters = false;

		// The name counts as empty when every character is a space, which includes a zero-length
		// name because checkError starts true.
		for (int i = 0; i < TeamName.Text.Length; i++)
		{
			if (TeamName.Text[i] != ' ')
			{
				checkError = false;
				break;
			}
		}

		// Only letters, digits and spaces pass, so "Team-1" is rejected at the hyphen. This check
		// runs before the empty check, so its message takes precedence.
		for (int i = 0; i < TeamName.Text.Length; i++)
		{
			if (!(char.IsLetterOrDigit(TeamName.Text[i])) && TeamName.Text[i] != ' ')
			{
				specialCharacters = true;
				break;
			}
		}
		
		if (specialCharacters)
		{
			ErrorTxt.Text = "Special characters are not allowed";
			return;
		}
		
		if (checkError)
		{
			ErrorTxt.Text = "Please enter team name";
			return;
		}
		
		ErrorTxt.Text = string.Empty;


		// The loop always ends, because the empty check above guarantees at least one non-space
		// character. It strips only leading spaces and keeps trailing ones.
		while(TeamName.Text[0] == ' ')
		{
			TeamName.Text = TeamName.Text.Substring(1,TeamName.Text.Length - 1);
		}
		
		CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].teamName = CONTROLLER.FirstLetterCaps(TeamName.Text);
		checkError = true;
        for (int i = 0; i < TeamAbb.Text.Length; i++)
		{
			if (TeamAbb.Text[i] != ' ')
			{
				checkError = false;
				break;
			}
		}
		
		if (checkError)
		{
			ErrorTxt.Text = "Please enter team abbreviation";
			return;
		}
		
		ErrorTxt.Text = string.Empty;
		
		while(TeamAbb.Text[0] == ' ')
		{
			TeamAbb.Text = TeamAbb.Text.Substring(1,TeamAbb.Text.Length - 1);
		}
		
		CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].abbrevation = TeamAbb.Text;
		CONTROLLER.TeamEdited = true;
		HideMe();
        SquadPage.instance.ShowMe();
    }
    

    public void CancelEdit(IUIObject Control)
    {
		HideMe();
        SquadPage.instance.ShowMe();
    }

    public void BackKeySelected()
    {
        if (BackKeyEnable)
            CancelEdit(CancelBtn);
    }
}
