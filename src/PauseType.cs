/*
 * Three static, reassignable string values shared by all code reading them.
 */
using UnityEngine;

public class PauseType
{
	public static string buttonPause = "buttonPause";
	public static string buttonSetting = "buttonSetting";
	public static string endGame = "endGame";
}
