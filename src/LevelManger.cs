/*
 * Reads the saved money total into the static money field when the scene starts, using 0 if there
 * is no file, and shows it. UpdateMoney writes money back only when the file already exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LevelManger : MonoBehaviour {
		// Use this for initialization
		public Text txtMoney;
		public static int money;

		/// <summary>
		/// Static so that UpdateMoney can use it; it is set only once Start has run.
		/// </summary>
		private static string path;

		void Start () {
				path = Application.persistentDataPath + "\\money.txt";
				
				if (File.Exists (path)) {
						string content = File.ReadAllText (path);
						money = int.Parse (content);
				} else {
						money=0;
				}

				txtMoney.text = money + " Kyats";
		}

		public static void UpdateMoney(){
			if (File.Exists (path)) {
				File.WriteAllText (path, "" + money);
			}
		}

		// Update is called once per frame
		void Update () {
		}
}
