// Stand-in of the social service: inactive unless the start turns it on; its dashboard only
// prints that it opened.
using System;

public class OpenFeintController : UnityEngine.Object
{
	public static readonly OpenFeintController Instance = new OpenFeintController();
	public static bool IsActive;

	public void Dashboard() { Console.WriteLine("dashboard opened"); }
}
