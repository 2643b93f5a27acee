/*
 * Saves game progress (the goal value, the current level, the Models.GActive flags and the
 * goldModels flags) to an XML file in the app's writable data folder and reads it back. Other code
 * asks for a load or save by setting the static testLoad or testSave flag, and Update runs the
 * work once and clears the flag; the public btn_ methods can also be called directly. SaveXML and
 * LoadXML must use the same element names, because LoadXML finds each value by name. All these
 * static fields are shared by every SaveLoad instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SaveLoad : MonoBehaviour {
    public string              fileName   = "SaveData"; // ИМЯ ФАЙЛА
    public static int          level;                   // ТЕКУЩИЙ УРОВЕНЬ
    /// <summary>
    /// Ten flags. SaveXML writes all of them, and LoadXML sets them by position, one for each
    /// stored entry.
    /// </summary>
    public static bool[]       goldModels = new bool[10]; 	
	public static int          levelGet;                // УРОВЕНЬ
    public static int          goal;					    // ОТВЕТ
    public static int          goalGet;                 // ОТВЕТ СОХРАНЕННЫЙ
    public string[]            loadArray1;              // ЗАГРУЗКА МОДЕЛЕЙ
    public string[]            loadArray2;              // ЗАГРУЗКА ПОЗОЛОТЫ
    public static bool testLoad, testSave;              // ТЕСТ ЗАГРУЗКИ
    //---------
    void Start() {}
    //---------
    void Update() {
        // If both flags are set in the same frame, the load runs before the save.
        if (testLoad == true) {
            Debug.Log("Load.cs");
            btn_load();
            testLoad = false;
        }
		if (testSave == true) {
			btn_save ();
            testSave = false;
		}
    }
    //---------
    private void SaveXML() {
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode rootNode = xmlDoc.CreateElement("GameSettings");
        xmlDoc.AppendChild(rootNode);
        XmlElement childElement;      
        XmlNode xn;
        childElement = xmlDoc.CreateElement("tmp_int");
        childElement.SetAttribute("value", goal.ToString());
        rootNode.AppendChild(childElement);

        childElement = xmlDoc.CreateElement("level_int");
        childElement.SetAttribute("value", level.ToString());
        rootNode.AppendChild(childElement);

        xn = xmlDoc.CreateElement("tmp");
        // Writes one key_array for each entry of Models.GActive, in index order. LoadXML restores
        // them by the same position.
        for (int i = 0; i < Models.GActive.Length; i++) {
            childElement = xmlDoc.CreateElement("key_array");
            childElement.SetAttribute("value", Models.GActive[i].ToString());
            xn.AppendChild(childElement);
        }
        rootNode.AppendChild(xn);

        xn = xmlDoc.CreateElement("gm_array");
        for(int i = 0; i < goldModels.Length; i++) {
            childElement = xmlDoc.CreateElement("key");
            // bool.ToString writes "True" or "False", which bool.Parse in LoadXML reads back.
            childElement.SetAttribute("value", goldModels[i].ToString());
            xn.AppendChild(childElement);
        }
        rootNode.AppendChild(xn);

        // Descriptive only; LoadXML does not read this node.
        XmlNode infoNode = xmlDoc.CreateElement("Info");
        XmlAttribute infoAttribute = xmlDoc.CreateAttribute("Unity");
        infoAttribute.Value        = Application.unityVersion;
        infoNode.Attributes.Append(infoAttribute);                     // Версия UNITY
        infoNode.InnerText = "Game: " + Application.productName +      
                             " development by: " + Application.companyName;
        rootNode.AppendChild(infoNode);
        // Overwrites the whole file each time. The path must stay the same as the one LoadXML
        // opens: the writable data folder, as the application's own folder is read-only on a
        // phone.
        xmlDoc.Save(Application.persistentDataPath + "/" + fileName + ".xml");
    }
    //---------
    private void LoadXML() {
        XmlTextReader reader = null;
        try {            
            List<string> tmpList  = new List<string>();
            List<string> file     = new List<string>();
            reader = new XmlTextReader(Application.persistentDataPath + "/" + fileName + ".xml");
            // Setting the resolver to null keeps the reader from fetching external resources the
            // file refers to.
            reader.XmlResolver = null;
            // A single forward pass over the file; each check runs on every node, so the order of
            // the elements in the file does not matter.
            while (reader.Read()) {
                int loadInt;
                if (reader.IsStartElement("tmp_int")) {
                    // A missing or non-numeric value leaves the current goal unchanged, and so does
                    // 228, the mark of a finished level: the next level keeps the goal it counted.
                    if (int.TryParse(reader.GetAttribute("value"), out loadInt) && loadInt != 228) {
                        goal = loadInt;
                    }
                }
                if(reader.IsStartElement("level_int")) {
                    if(int.TryParse(reader.GetAttribute("value"), out loadInt)) {
                        level = loadInt;
                    }
                }
				if (reader.IsStartElement("tmp")) {
					// Moves to the first key_array child and then walks its siblings. An empty tmp
					// element adds nothing.
					if (reader.ReadToDescendant ("key_array")) {
						do {
							file.Add (reader.GetAttribute ("value"));
						} while (reader.ReadToNextSibling ("key_array"));
					}
				}
                if (reader.IsStartElement("gm_array")) {
                    if (reader.ReadToDescendant("key")) {
                        do {
                            tmpList.Add(reader.GetAttribute("value"));
                        } while (reader.ReadToNextSibling("key"));
                    }
                }
            }
			// The flag arrays are only filled after the whole file has been read. Entries past the
			// stored count keep their current values.
			loadArray1 = new string[file.Count];
			for (int i = 0; i < file.Count; i++) {
				loadArray1 [i] = file [i];
				Models.GActive [i] = bool.Parse(loadArray1 [i]);
                Debug.Log(loadArray1[i]);
			}
            loadArray2 = new string[tmpList.Count];
            for (int i = 0; i < tmpList.Count; i++) {
                loadArray2[i] = tmpList[i];
                goldModels[i] = bool.Parse(loadArray2[i]);
                Debug.Log(loadArray2[i]);            
            }
            reader.Close();
        }
        catch(Exception) {
            // A missing file or a value that cannot be parsed lands here. The error is logged, and
            // any values already assigned before the failure stay as they are.
            if (reader != null) reader.Close();
            Debug.Log("Ошибка чтения файла!");        
        }
    }
    //--------
    public void btn_save() { // Кнопка сохранить
        SaveXML();
    }
    //---------
    public void btn_load() { // Кнопка загрузить
        LoadXML();
    }
    //--------
}
