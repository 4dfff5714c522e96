/*
 * Places food and item objects at random spawn points, never reusing the point chosen last. All
 * food is hidden before one piece is picked, while items are picked with repeats allowed. Objects
 * with a PickableItem are moved to the point; others are copied there and the point is switched
 * off.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
	[SerializeField] GameObject[] _objectsFood;
	[SerializeField] GameObject[] _objectsItems;
	[SerializeField] GameObject[] _spawnPoints;

	/// <summary>
	/// Starts at 0, so index 0 cannot be chosen by the first spawn.
	/// </summary>
	int _previousPoint;

	public void ActivateFood()
	{
		DeactivateFood();
		var rnd = UnityEngine.Random.Range(0, _objectsFood.Length);
		SpawnObject(_objectsFood[rnd]);
	}

	void DeactivateFood()
	{
		for (int i = 0; i != _objectsFood.Length; i++)
		{
			_objectsFood[i].SetActive(false);
		}
	}

	public void ActivateItems(int numberOfItems)
	{
		int rnd = 0;
		for (int i = 0; i != numberOfItems; i++)
		{
			Debug.Log (i);
			rnd = UnityEngine.Random.Range(0, _objectsItems.Length);
			SpawnObject(_objectsItems[rnd]);
		}
	}

	void SpawnObject (GameObject spawnObject)
	{
		int rnd = UnityEngine.Random.Range(0, _spawnPoints.Length);
		if (_previousPoint == rnd)
		{
			SpawnObject (spawnObject);
		} else {
			if (spawnObject.GetComponent<PickableItem> ()) {
				spawnObject.transform.position = _spawnPoints [rnd].transform.position;
			} else if (_spawnPoints [rnd].activeSelf == true) {
				Debug.Log ("Instantiate");
				spawnObject = Instantiate (spawnObject, _spawnPoints [rnd].transform);
				// Unparenting keeps the copy visible when its spawn point is deactivated on the
				// next line.
				spawnObject.transform.parent = null;
				_spawnPoints [rnd].SetActive (false);
			}
			else
			{
				// Rerolls only while an active point other than the last one is left
				if (System.Array.Exists (_spawnPoints, point => point.activeSelf && point != _spawnPoints [_previousPoint]))
					SpawnObject (spawnObject);
				return;
			}
			spawnObject.SetActive (true);
			// This is set only after a placement, so a skipped attempt leaves the excluded point
			// unchanged.
			_previousPoint = rnd;
		}
	}
}
