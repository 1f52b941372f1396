//Parser that translates csv file to list of objects of type T

using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class CSVParser
{
	private const char DELIMITER = ',';
	/// <summary>
	/// Shared static buffer that the JSON text is built into. It is reset at the start of every
	/// call.
	/// </summary>
	static string strJson;
	
	/// <summary>
	/// Reads a CSV text asset from Resources. The header row gives the keys, and each later row
	/// becomes one JSON object. When fieldName is set, the objects are wrapped as
	/// {"fieldName":[...]}. LitJson then maps the result to T.
	/// </summary>
	public static T ParseCSVFile<T> (string file, string fieldName = null)
	{
		string[] data = (Resources.Load (file) as TextAsset).text.TrimEnd ('\n').Split ('\n');
		string[] fields = data [0].Split (DELIMITER);
		
		strJson = string.Empty;
		
		if (!string.IsNullOrEmpty (fieldName)) {
			strJson = "{\"" + fieldName + "\":[ ";
		}
		
		for (int i = 1; i < data.Length; i++) {
			string[] props = data [i].Split (DELIMITER);
			strJson += "{";
			
			for (int j = 0; j < props.Length; j++) {
				
				string propValue = props [j];
				
				// Header matching is by substring, so "MissionTypeID" matches too. A matching
				// column is quoted as a string; other columns are written raw so they parse as
				// numbers or literals.
				foreach (string fieldStr in csvFieldsStringList) {
					
					if (fields [j].Contains (fieldStr)) {
						propValue = "\"" + props [j] + "\"";
						break;
					}
					
				}
				
				
				// A braced cell becomes a string array. For example, "{Gun/Car}" splits on '/'
				// into "{Gun" and "Car}", loses its braces and becomes ["Gun","Car"].
				if (propValue.Contains ("{")) {
					string[] stringArray = props [j].Split ('/');
					
					propValue = "[";
					
					for (int k = 0; k < stringArray.Length; k++) {
						string item = stringArray [k].Replace ("{", string.Empty).Trim ();
						item = item.Replace ("}", string.Empty).Trim ();
						
						propValue += "\"" + item + "\"";
						
						if (k + 1 < stringArray.Length) {
							propValue += ",";
						}
					}
					
					propValue += "]";
					
				}
				
				strJson += string.Format ("\"{0}\":{1}", fields [j], propValue);
				
				if (j + 1 < props.Length) {
					strJson += ",";
				}
				
			}
			
			strJson += "}";
			
			if (i + 1 < data.Length) {
				strJson += ",";
			}
		}
		
		if (!string.IsNullOrEmpty (fieldName)) {
			strJson += "]}";
		}
		
		JsonReader reader = new JsonReader (strJson);
		return JsonMapper.ToObject<T> (reader);
	}
	
	/// <summary>
	/// Header substrings that mark a column as text, not a raw JSON value.
	/// </summary>
	static List<string> csvFieldsStringList = new List<string> (){ "Name", "ID", "MissionType", "Category", "StageType", "TipText", "Title",  "Icon"};
}
