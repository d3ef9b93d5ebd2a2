/*
 * Debug overlay that lists device, GPU and screen figures each GUI pass in a full-screen layout
 * area.
 */
using UnityEngine;


public class SysInfo : MonoBehaviour {

	public void OnGUI()
	{
		
		GUILayout.BeginArea (new Rect (0,0,Screen.width,Screen.height));  
		GUILayout.Label(string.Format("Device model:{0}",SystemInfo.deviceModel));
		GUILayout.Label(string.Format("Device name:{0}",SystemInfo.deviceName));
		GUILayout.Label(string.Format("Graphics device ID:{0}",SystemInfo.graphicsDeviceID));
		GUILayout.Label(string.Format("Graphics memory size:{0}",SystemInfo.graphicsMemorySize));
		GUILayout.Label(string.Format("Graphics Pixel Fillrate:{0}",SystemInfo.graphicsPixelFillrate));
		GUILayout.Label(string.Format("Processor type:{0}",SystemInfo.processorType));
		GUILayout.Label(string.Format("Pixels count:{0}",Screen.width*Screen.height));
		// Fill rate divided by the screen pixel count; the 1.0f forces float division. For
		// example, 1000 over 500 pixels gives 2.
		GUILayout.Label(string.Format("Full rate / rixels:{0}",(SystemInfo.graphicsPixelFillrate*1.0f)/(Screen.width*Screen.height)));
		GUILayout.Label(string.Format("Device model:{0}",SystemInfo.deviceModel));
		GUILayout.Label(string.Format("Device model:{0}",SystemInfo.deviceModel));
		GUILayout.EndArea();  
	}
}
