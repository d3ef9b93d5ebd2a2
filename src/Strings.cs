/*
 * Looks texts up by their English wording. Get returns the Korean entry when the system language
 * is Korean and the table has the key, and the key itself otherwise. GetFont and GetFontMaterial
 * switch on the same check, and each call reads Application.systemLanguage afresh, so a language
 * change takes effect at the next lookup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the system language; the key is the English text.
/// </summary>
public static class Strings
{
	static readonly Dictionary<string, string> korean = new Dictionary<string, string>() {
		{"Level", "레벨"},
		{"Do you want to quit the game?", "게임을 종료하시겠습니까?"},
		{"Yes", "예"},
		{"No", "아니요"},
		{"Play", "플레이"},
		{"Info", "정보"},
		{"Dashboard", "대시보드"},
		{"Next", "다음"},
		{"Prev", "이전"},
		{"Choose the control", "조작 방법을 선택하세요"},
		{"Tilt", "기울이기"},
		{"Buttons", "버튼"},
		{"Get the full game!", "정식 버전을 받으세요!"},
		{"Restart", "다시 시작"},
		{"Start over", "처음부터"},
		{"Exit", "나가기"},
		{"Crash!", "넘어졌어요!"},
		{"Finish!", "완주!"},
		{"Download", "다운로드"},
		{"Quit", "종료"}
	};
	
	static readonly Font font = new Font() { name = "Font" };
	static readonly Font koreanFont = new Font() { name = "Korean font" };
	static readonly Material fontMaterial = new Material() { name = "Font material" };
	static readonly Material koreanFontMaterial = new Material() { name = "Korean font material" };
	
	/// <summary>
	/// The key itself where the language has no text for it.
	/// </summary>
	public static string Get(string key)
	{
		string text;
		// Keys match whole texts exactly and case-sensitively, so "Restart" is translated but
		// "restart" comes back unchanged.
		if (GetSystemLanguage() == SystemLanguage.Korean && korean.TryGetValue(key, out text)) {
			return text;
		}
		return key;
	}
	
	public static SystemLanguage GetSystemLanguage()
	{
		return Application.systemLanguage;
	}
	
	public static Font GetFont()
	{
		// Korean gets its own font and material, and every other language shares the default pair.
		return GetSystemLanguage() == SystemLanguage.Korean ? koreanFont : font;
	}
	
	public static Material GetFontMaterial()
	{
		return GetSystemLanguage() == SystemLanguage.Korean ? koreanFontMaterial : fontMaterial;
	}
}
