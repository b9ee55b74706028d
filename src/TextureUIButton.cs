/*
 * Groups four Texture references into each of two serializable classes; TextureUIButton pairs one
 * of each so both sets can be assigned through a single serialized field.
 */
using UnityEngine;

[System.Serializable]
public class TexttureUIButtonDefault
{
	public Texture buttonNewWaveOn;
	public Texture buttonPauseOn;
	public Texture buttonFaster1x;
	public Texture buttonSettingOn;
}

[System.Serializable]
public class TexttureUIButtonClicked
{
	public Texture buttonNewWaveOff;
	public Texture buttonPauseOff;
	public Texture buttonFaster2x;
	public Texture buttonSettingOff;
}

[System.Serializable]
public class TextureUIButton 
{
	public TexttureUIButtonDefault textureUIButtonDefault;
	public TexttureUIButtonClicked textureUIButtonClicked;
}
