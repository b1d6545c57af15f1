using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recycles pooled trees: places them at the spawn marker, scrolls them left, and deactivates them
/// past the vanish marker.
/// </summary>
public class TreeGenerator : MonoBehaviour {

	public bool scrollSelf;
	public bool SpawnSpikes { get; set; } 
	public int SpikeFrequency { get; set; }
	public bool HasDoubleSpikes { get; set; }
	public bool HasPoacher { get; set; }
	
	public bool StartScroll { get; set; }
	
	// marker for spawning of tree
	public GameObject spawnMarker;
	// marker for removing of tree
	public GameObject vanishMarker; 
	// marker for the tap position/player
	public GameObject playerMarker;
	
	// minimum distance for spawning
	public float minDistance;
	// maximum distance for spawning
	public float maxDistance;
		
	// generated trees is put into this list
	// so that the generator could move them through script
	public List<GameObject> treesList;

	public List<GameObject> treeBatch; 		// used to generate all normal trees
	public List<GameObject> treeSpecialBatch; 	// used to generate special trees (in segmented generator)
	public List<GameObject> treeWithPoacherBatch; 	// used to generate trees with poachers
	
	public int treeBatchIndex;	// for cycling through treeBatch
	public int treeSpecialBatchIndex; // for cycling through treeSpecialBatch
	public int treeWithPoacherBatchIndex; // for cycling through treeWithPoacherBatch
	
	private Collider2D[] collidersList;
	
	private Vector3 initPos;
	private float timerStart;
	private float distanceBeforeSpawn;
	private float timerInterval;
	
	public float scrollSpeed;

	/// <summary>
	/// Trees come from pre-made pools by round-robin index, so a pool smaller than the number of
	/// trees on screen would move a tree that is still visible.
	/// </summary>
	private void SpawnTree(Vector3 spawnPos, bool special = false)
	{			
		GameObject newTree;
		
		// spawn special tree
		if (special) 
		{
			newTree = treeSpecialBatch[treeSpecialBatchIndex];
			newTree.transform.position = spawnPos;
			if (treeSpecialBatchIndex < treeSpecialBatch.Count - 1)
				treeSpecialBatchIndex++;
			else 
				treeSpecialBatchIndex = 0;	
				
			// Special trees are always cleared of spikes and poachers.
			newTree.GetComponent<GameTree>().HasDoubleSpikes = false;
			newTree.GetComponent<GameTree>().HasPoacher = false;

		}		
		// spawn normal tree
		else
		{	
			// spawn with poacher
			if (HasPoacher && Random.Range(0, 10) > 4) 
			{
				newTree = treeWithPoacherBatch[treeWithPoacherBatchIndex];
				newTree.transform.position = spawnPos;
				if (treeWithPoacherBatchIndex < treeWithPoacherBatch.Count - 1)
					treeWithPoacherBatchIndex++;
				else 
					treeWithPoacherBatchIndex = 0;	
					
				newTree.GetComponent<GameTree>().HasPoacher = HasPoacher;
				// we position poacher slighlty different from other tree with poacher
				newTree.GetComponent<GameTree>().AdjustPoacherLoc(Random.Range(-0.5f, 1f));
			}
			// spawn ordinary tree
			else
			{
				newTree = treeBatch[treeBatchIndex];
				newTree.transform.position = spawnPos;
				if (treeBatchIndex < treeBatch.Count - 1)
					treeBatchIndex++;
				else 
					treeBatchIndex = 0;	
			}
				
			// add random factors to spikes
			// spawning of spikes
			if (SpawnSpikes && Random.Range(0, 10) <= SpikeFrequency)
			{
				// double spikes
				if (HasDoubleSpikes && Random.Range(0, 10) > 4)
				{
					newTree.GetComponent<GameTree>().HasDoubleSpikes = true;
				}
				// single spikes
				else
				{
					newTree.GetComponent<GameTree>().HasDoubleSpikes = false;
				}
				
				newTree.GetComponent<GameTree>().SpawnSpikes();
				
						
			}
		}
		
		
		treesList.Add(newTree);
	
		// activate the new tree
		newTree.SetActive(true);	
		// set new distance before spawning the next tree
		distanceBeforeSpawn = Random.Range(minDistance, maxDistance);

	}
	
	public void DisableColliders()
	{
		foreach (var _collider in collidersList)
		{
			_collider.enabled = false;
		}
	}
	
	public void EnableColliders()
	{
		foreach (var _collider in collidersList)
		{
			_collider.enabled = true;
		}
	}

	// Use this for initialization
	void Start () 
	{		
		SpawnSpikes = false;
		HasDoubleSpikes = false;
		HasPoacher = false;
		
		minDistance = GameConstants.NORMAL_TREE_DISTANCE;
		maxDistance = GameConstants.NORMAL_TREE_DISTANCE;
		// With min and max equal, the distance is fixed.
		distanceBeforeSpawn = Random.Range(minDistance, maxDistance);
		
		collidersList = GetComponentsInChildren<Collider2D>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GameManager.Paused) return;
	
		int treeListSize = treesList.Count;
		
		// Unless scrollSelf is set, speed follows the global value each frame.
		if (!scrollSelf)
				scrollSpeed = GameManager.ScrollSpeed;
			
		// entire tree system will scroll only when scroll speed is not 0
		if (scrollSpeed > 0f)
		{
			// scroll all trees
			foreach(GameObject tree in treesList)
			{
				tree.transform.Translate(Vector3.left * scrollSpeed * Time.deltaTime);
			}
			
			
			// Assumes treesList is never empty; with no trees this index throws.
			if (treesList[treeListSize - 1].transform.position.x <= spawnMarker.transform.position.x)
			{
				if (Vector2.Distance(spawnMarker.transform.position, treesList[treeListSize - 1].transform.position) >= distanceBeforeSpawn)
				{
					// special tree
					bool special = false;
					// Every 5th tree passed is special if a special pool exists. The condition
					// holds for as long as TreesPassed stays a multiple of 5, including 0.
					if (GameManager.TreesPassed % 5 == 0 && treeSpecialBatch.Count > 0)
						special = true;
						
					SpawnTree(spawnMarker.transform.position, special);
				}
			}
			
			// Removes one contiguous block starting at the first off-screen tree. This relies on
			// the list order matching left-to-right position; trees counted after a gap would
			// remove the wrong entries.
			int firstIndex = -1;
			int removeCount = 0;
			// remove trees that passed the vanish marker
			for (int i = 0; i < treeListSize; ++i)
			{
				GameObject tree = treesList[i];
				if (tree.transform.position.x < vanishMarker.transform.position.x)
				{
	                tree.GetComponent<GameTree>().Reset();
					tree.SetActive(false);
					if (firstIndex == -1) firstIndex = i;
					removeCount++;
				} 
			}
			if (removeCount > 0)
				treesList.RemoveRange(firstIndex, removeCount);
		}
	}
}
