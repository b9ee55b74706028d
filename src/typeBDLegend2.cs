/// <summary>
/// What a ButtonDefenseLegend2 does when tapped: open the other game, or answer its download prompt.
/// </summary>
public enum typeBDLegend2
{
	open,
	clickYes,
	clickNo
}
