/*
 * Loads a text resource into a list of rows, each a list of string cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSVReader {
	private List<List<string>> _data;
	private string _text;

	public List<List<string>> data {
		get {
			return _data;
		}
	}

	public CSVReader (string assetName) {
		TextAsset dataFile = Resources.Load<TextAsset>(assetName);
		// If the asset is missing, data stays null.
		if (dataFile != null) {
			_text = dataFile.text;
			init();
		}
	}

	private void init () {
		// Rows are separated by commas and cells by tabs.
		string[] lines = _text.Split(',');
		_data = new List<List<string>>();
		for (int i = 0; i < lines.Length; i++) {	
			string[] columns = lines[i].Split('\t');
			_data.Add(new List<string>());
			for (int j = 0; j < columns.Length; j++) { 
				_data[i].Add(columns[j]);
				int deleteIndex;
				while((deleteIndex = _data[i][j].LastIndexOf(",")) >= 0) {
					_data[i][j] = _data[i][j].Substring(0, deleteIndex);
				}
				// Each pass truncates at the last carriage return, so the cell ends up cut before
				// its first one.
				while((deleteIndex = _data[i][j].LastIndexOf("\r")) >= 0) {
					_data[i][j] = _data[i][j].Substring(0, deleteIndex);
				}
			}
		}
	}
}
