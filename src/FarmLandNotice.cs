/*
 * Shows a short floating text notice. It clones a prefab from Resources under a cached UI parent
 * and writes the text, then tweens the text to opaque white and the notice upward over one second.
 * When the move ends it destroys the notice and runs the optional callback. The parent is static:
 * ReturnPar finds it once and later calls reuse it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FarmLandNotice
{
	public static Transform parent;
	public static string LoadPath = "Prefabs/FarmLandNotice";

	public static void ShowNotice (string notice, Vector3 localPos = default, System.Action closeCallBack = null)
	{


		if (notice == "") {
			return; 
		}

		// The parent is looked up only while it is unset; Unity makes a destroyed object compare
		// equal to null, so a destroyed parent is looked up again.
		if (parent == null) {
			parent = ReturnPar ();
		}

		if (parent == null) {
			Debug.LogWarning (R.strings.log_farmlandNotice_noParent);
			return;
		}

		GameObject noticePrefab = GameObject.Instantiate (Resources.Load<GameObject> (LoadPath));

		noticePrefab.transform.SetParent (parent);

		noticePrefab.transform.localScale = Vector3.one;

		// Zero offsets place the notice's edges on its anchors inside the parent.
		noticePrefab.transform.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		noticePrefab.transform.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		noticePrefab.transform.Find ("BG/Notice").GetComponent<Text> ().text = notice;

		noticePrefab.transform.Find ("BG").localPosition = localPos;

		noticePrefab.transform.Find ("BG/Notice").GetComponent<Text> ().DOColor (new Color (1, 1, 1, 1), 1f);

		noticePrefab.transform.DOLocalMoveY (200, 1f).OnComplete (delegate {
			GameObject.Destroy (noticePrefab);
			if (closeCallBack != null) {
				closeCallBack ();
			}
		});
	}

	/// <summary>
	/// Search order is an object named Canvas, then one named UIRoot, then any CanvasScaler;
	/// returns null when none is found.
	/// </summary>
	static Transform ReturnPar ()
	{
		GameObject par = GameObject.Find ("Canvas");
		if (par != null) {
			return par.transform;
		} else {
			par = GameObject.Find ("UIRoot");
		}
		if (par != null) {
			return par.transform;
		} else {
			CanvasScaler tempPar = Object.FindObjectOfType<CanvasScaler> ();
			if (tempPar != null) {
				return tempPar.transform;
			} else {
				return null;
			}
		}
	}
		
}
