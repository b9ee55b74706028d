/*
 * Holds fourteen public string fields, each set to a fixed default text, that other code can read
 * or reassign per instance; the class has no methods, no base class and no behaviour of its own.
 */
using UnityEngine;

public class ButtonEndGame
{
	public string nextMap = "Next Map";

	public string back = "Back Map";

	public string takeScreenShot = "TakeScreenShot";

	public string faceBook  = "FaceBook";

	public string shareFace = "ShareFace";

	public string inviteFace = "InviteFace";

	public string restartMission = "Restart Mission";

	public string rate = "Rate Game";

	public string getMoney = "Button_GetMoney";

	public string getHealth = "Button_GetHealth";

	public string moreGame = "More_Game";

	public string soundNormal = "Button_SoundNormal";

	public string soundTrack = "Button_SoundTrack";

	public string leaderBoard = "ButtonLeaderBoard";
}
