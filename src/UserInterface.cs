/*
 * Holds the interface mode as a singleton. Win and Loose leave Game mode and enable the matching
 * end message of FightingInterface.
 */
using UnityEngine;

public class UserInterface : MonoBehaviour {

	public static UserInterface Instance;

	public InterfaceMode Mode = InterfaceMode.Game;

	void Awake ()
	{
		Instance = this;
	}

	public void Win()
	{
		Mode = InterfaceMode.Win;
		FightingInterface.Instance.EndMessageWin.enabled = true;
	}

	public void Loose()
	{
		Mode = InterfaceMode.Loose;
		FightingInterface.Instance.EndMessageLoose.enabled = true;
	}
}
