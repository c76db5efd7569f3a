using UnityEngine;

public static class MouseUtils
{
	/// <summary>
	/// True on the frame that a tap or click lands on the object's collider.
	/// </summary>
	public static bool CheckClick (GameObject go)
	{
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetKeyDown(KeyCode.Mouse0))
		{
			Vector3 pos = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Vector3.zero;
			if (Input.GetKeyDown(KeyCode.Mouse0))
			{
				pos.x = Input.mousePosition.x;
				pos.y = Input.mousePosition.y;
			}

			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit))
				return hit.collider.gameObject == go;
		}
		return false;
	}
}
