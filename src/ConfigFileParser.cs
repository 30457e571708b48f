/*
 * Collects key=value settings from a config file and from command-line arguments into the shared
 * options dictionary, where a later entry overwrites an earlier one with the same key. The
 * ConfigStringTo helpers convert stored values, logging and returning false or 0 when a value
 * cannot be parsed.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public static class ConfigFileParser
{
	public static Dictionary<string, string> options = new Dictionary<string, string>();
	
	public static bool ConfigStringToBool(string s)
	{
		if ( s == "True" || s == "true" )
			return true;
		if ( s == "False" || s == "false" )
			return false;
		bool bTemp = false;
		try {
			bTemp = Boolean.Parse(s);
		}
		catch (Exception) {
			Debug.Log(" Unable to convert to boolean:" + s);
		}
		return bTemp;
	}

	public static float ConfigStringToFloat(string s)
	{
		float fTemp = 0.0f;
		try {
			fTemp = float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch (Exception) {
			Debug.Log(" Unable to convert to float:" + s);
		}
		return fTemp;
	}

	public static int ConfigStringToInt(string s)
	{
		int iTemp = 0;
		try {
			iTemp = int.Parse(s);
		}
		catch (Exception) {
			Debug.Log(" Unable to convert to int:" + s);
		}
		return iTemp;
	}


	static void ProcessLine(string line)
	{
		line.ToUpper();

		if ( line == null )
			return;
		if ( line.Length == 0 )
			return;
		if ( line.StartsWith("//") )
			return;

		// Only the first two parts are used, so "a=b=c" stores b under a, and lines without '='
		// are skipped.
		string[] split = line.Split(new char[] { '=' });
		if ( split.Length < 2 )
			return;

		split[0] = split[0].Trim();
		split[1] = split[1].Trim();
		split[1] = split[1].Replace("\"", string.Empty);

		//Search for inline comments
		int ibeginComment = split[1].IndexOf("//");
		// Example: "speed = 2.5 // fast" stores "2.5", while a value that itself begins with "//"
		// drops the line.
		if ( ibeginComment == 0 )
			return;
		else if ( ibeginComment >= 1 ) {
			split[1] = split[1].Substring(0, ibeginComment);
			split[1] = split[1].Trim();
		}
		options[split[0]] = split[1];

	}

	public static void Parse(string ConfigFileName)
	{
		if ( ConfigFileName != null ) {
			string[] fileLines = File.ReadAllLines(ConfigFileName);
			foreach ( string line in fileLines ) {
				ProcessLine(line);
			}
		}
	}

	public static void ParseCommandLines()
	{
		// Each argument is treated as a line, so a key=value argument overrides a file entry read
		// earlier.
		foreach ( string line in Environment.GetCommandLineArgs() ) {
			ProcessLine(line);
		}
	}
} // class ConfigFileParser
