/// <summary>
/// The notes TutorialVideo can show; each value indexes its note object.
/// </summary>
public enum TypeNote
{
	noteGetHelth,
	noteGetMoney,
	noteSetting
}
