/*
 * Builds five static dictionaries in one _Init pass: data tables and config through _resource and
 * _rows, and the three player documents through _readDoc, which prefers the save file. Each getter
 * runs _Init while its own dictionary is still null, and _Init replaces all five with fresh
 * copies. SaveLoader writes documents back with _savePath and _docText, in the form _readDoc
 * reads.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

// 게임 데이터 로더.
// 데이터 테이블: Resources/Data/<테이블>.txt, 한 줄에 한 행, 열은 탭으로 나눔, 첫 열이 인덱스 ('#' 줄은 주석).
// 설정: Resources/Data/Config.txt, 첫 열이 키 (AD_CONF, GOOGLE_CONF), 나머지 열이 값.
// 플레이어 문서(Inven, Ability, Diary): "[섹션]" 줄 다음에 '|'로 나눈 레코드가 한 줄에 하나.
// 저장 폴더(Application.persistentDataPath)의 <문서>.txt를 읽고, 없으면(처음 시작) Resources/Player/<문서>.txt를 읽는다.
public class DataLoader {

	public static readonly string[] Tables = {
		"Stats_ability", "Inventory_ability", "Weapon_ability", "Weapon_skill",
		"Weapon_base", "Armor_base", "Face_base", "Amulet_base", "Ring_base",
		"Enemy_base", "Enemy_skill", "Stage_base", "Spawn_base", "Drop_table", "Drop_skill",
		"Quest_base", "Tutorial_base", "Archieve_base"
	};
	public static readonly string[] InvenSections = { "Iprofile", "Iequip", "Iweapon", "Iarmor", "Iface", "Iamulet", "Iring" };
	public static readonly string[] AbilitySections = { "Astats", "Aweapon", "Ainventory" };
	public static readonly string[] DiarySections = { "Doption", "Dstastics", "Dquest" };

	static Dictionary<int, string[]> dataDoc;
	static Dictionary<string, string[]> confDoc;
	static Dictionary<string, List<string>> invenDoc;
	static Dictionary<string, List<string>> abilityDoc;
	static Dictionary<string, List<string>> diaryDoc;

	public static void _Init(){
		dataDoc = new Dictionary<int, string[]>();
		foreach(string table in Tables){
			foreach(string[] row in _rows(_resource("Data/" + table))){
				// All tables share one key space, so an index repeated in a later table, or later
				// in the same table, replaces the earlier row. A first column that is not an
				// integer makes int.Parse throw.
				dataDoc[int.Parse(row[0], CultureInfo.InvariantCulture)] = row;
			}
		}

		confDoc = new Dictionary<string, string[]>();
		foreach(string[] row in _rows(_resource("Data/Config"))){
			// The key column is dropped from the stored values, so "K<tab>v1<tab>v2" becomes K →
			// [v1, v2]. A row with only a key gives an empty array, and a repeated key keeps its
			// last row.
			string[] values = new string[row.Length - 1];
			Array.Copy(row, 1, values, 0, values.Length);
			confDoc[row[0]] = values;
		}

		invenDoc = _readDoc("Inven", InvenSections);
		abilityDoc = _readDoc("Ability", AbilitySections);
		diaryDoc = _readDoc("Diary", DiarySections);
	}

	public static Dictionary<int, string[]> getDataDoc(){
		if(dataDoc == null) _Init();
		return dataDoc;
	}

	public static Dictionary<string, string[]> getConfDoc(){
		if(confDoc == null) _Init();
		return confDoc;
	}

	public static Dictionary<string, List<string>> getInvenDoc(){
		if(invenDoc == null) _Init();
		return invenDoc;
	}

	public static Dictionary<string, List<string>> getAbilityDoc(){
		if(abilityDoc == null) _Init();
		return abilityDoc;
	}

	public static Dictionary<string, List<string>> getDiaryDoc(){
		if(diaryDoc == null) _Init();
		return diaryDoc;
	}

	// 저장 파일 경로 (Inven, Ability, Diary)
	public static string _savePath(string docName){
		return Path.Combine(Application.persistentDataPath, docName + ".txt");
	}

	// 문서를 저장 형식의 글로 (섹션 순서대로)
	public static string _docText(Dictionary<string, List<string>> doc){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach(KeyValuePair<string, List<string>> section in doc){
			sb.Append('[').Append(section.Key).Append("]\n");
			foreach(string record in section.Value){
				sb.Append(record).Append('\n');
			}
		}
		return sb.ToString();
	}

	static Dictionary<string, List<string>> _readDoc(string docName, string[] sections){
		string path = _savePath(docName);
		string text = File.Exists(path) ? File.ReadAllText(path) : _resource("Player/" + docName);

		Dictionary<string, List<string>> doc = new Dictionary<string, List<string>>();
		// Every known section starts as an empty list, so readers find it even when the text lacks
		// that section or no file exists at all.
		foreach(string name in sections){
			doc[name] = new List<string>();
		}

		List<string> current = null;
		// Trim also removes the '\r' of Windows line ends. Records before the first header are
		// skipped, an unknown header adds a new section, and a repeated header appends to the list
		// it already has.
		foreach(string raw in text.Split('\n')){
			string line = raw.Trim();
			if(line.Length == 0) continue;

			if(line.StartsWith("[") && line.EndsWith("]")){
				string name = line.Substring(1, line.Length - 2);
				if(!doc.TryGetValue(name, out current)){
					current = new List<string>();
					doc[name] = current;
				}
			}else if(current != null){
				current.Add(line);
			}
		}
		return doc;
	}

	static List<string[]> _rows(string text){
		List<string[]> rows = new List<string[]>();
		foreach(string raw in text.Split('\n')){
			string line = raw.TrimEnd('\r');
			// '#' counts only as the very first character. Empty columns are kept, so
			// "7<tab><tab>x" gives ["7", "", "x"].
			if(line.Trim().Length == 0 || line.StartsWith("#")) continue;
			rows.Add(line.Split('\t'));
		}
		return rows;
	}

	static string _resource(string path){
		TextAsset asset = Resources.Load(path) as TextAsset;
		// A missing asset, or one that is not a TextAsset, yields an empty string, which parses to
		// no rows.
		if(asset == null){
			Debug.Log("DataLoader: no Resources/" + path);
			return "";
		}
		return asset.text;
	}
}
