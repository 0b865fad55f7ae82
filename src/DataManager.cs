/*
 * Loads comma-separated text from a Resources asset into nested dictionaries, keyed by each line's
 * first field and then by header name. It serves character names from the PlayerInfo table.
 * dataPlayerInfo stays null until InitData runs, and the getters read it directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataManager : MonoBehaviour {
	
	public static  Dictionary<string,Dictionary<string,string>> dataPlayerInfo=null;
	
	private const string path = "Assets/Resources/Data/";
	
	public  static void InitData(){
		dataPlayerInfo = LoadData (path, "PlayerInfo");
	}
	
	/// <summary>
	/// sPath is not used; the asset is loaded from Resources under Data/ plus sName. The header's
	/// last field gets no name and every row's last field is dropped, so values come from the
	/// second through the next-to-last column. A repeated first field makes Dictionary.Add throw.
	/// </summary>
	public static Dictionary<string,Dictionary<string,string>> LoadData(string sPath, string sName){
		
		Dictionary<string, Dictionary <string,string>> dataMap = new Dictionary<string,Dictionary<string,string>>();
		
		string dataString = string.Empty;
		
		TextAsset dataTxt=(TextAsset)Resources.Load ("Data/"+ sName,typeof(TextAsset));
		
		dataString = dataTxt.ToString();
		
		string[] allLines = dataString.Split ('\n');
		string oneLine;
		string[] propertyNames = null;
		
		Dictionary<string, string> perData = null;
		
		for (int i=0; i<allLines.Length; i++) {
			oneLine = allLines[i];
			
			if(i==0){
				int len=oneLine.Split(',').Length;
				
				propertyNames=new string[len];
				for(int j=0;j<len-1;j++){
					propertyNames[j]=oneLine.Split(',')[j];
				}
			}else if(i>=1){
				int len=oneLine.Split(',').Length;
				perData=new Dictionary<string,string>();
				for(int j=1;j<len-1;j++){
					perData.Add(propertyNames[j],oneLine.Split(',')[j]);
				}
				dataMap.Add(oneLine.Split(',')[0],perData);
				
			}
		}
		return dataMap;
	}
	
	
	// 肚绰 btl 嘎苞 涝滤眉农窍磊
	public static int GetRoleListLength() {
		return dataPlayerInfo.Count;
	}
	
	public static string GetRoleName(int index)
	{
		// The key is the index as text, so index 2 reads the row whose first field is "2".
		return dataPlayerInfo [index.ToString()] ["Name"].ToString();
	}
	
	public static bool GetIsOwnRole(int index)
	{
		return true;
	}
	
	public static void GetRole(int index)
	{
	}
}
