/*
 * Manages one tree's hazards and foliage effects. SpawnSpikes places one or two spike objects at
 * random heights between two marker objects, choosing the layout from the poacher and double-spike
 * flags. Reset hides those objects and clears the flags so the tree can be reused. Other code sets
 * RustleBush or RustleLeaves; Update then plays the rustle animation and sound once, and switches
 * the animator off after it returns to idle. Start fetches both animators, so it must run before
 * Update.
 */
using UnityEngine;
using System.Collections;	//(IEnumerator)

public class GameTree : MonoBehaviour{
	//objects that are parented to tree
	public GameObject treeSpike;
	public GameObject treeSpike2;
	public GameObject TreeObjectSpawnMarkerTop;
	public GameObject TreeObjectSpawnMarkerBottom;
	public GameObject TreeBush;
	public GameObject TreeLeaves;
	public Poacher2 Poacher;

	public bool RustleBush {get;set;}
	public bool RustleLeaves {get;set;}
	public bool HasDoubleSpikes {get;set;}
	public bool HasPoacher {get;set;}
	/// <summary>
	/// Set only by SpawnSpikes, so Reset knows whether the first spike needs hiding.
	/// </summary>
	private bool HasSpikes;

	private SpriteRenderer trunkSprite;

	//animations
	private Animator bushAnim;
	private Animator leavesAnim;
	/// <summary>
	/// True between a rustle and the return to idle, after which the animator is switched off.
	/// </summary>
	private bool bushWait;
	private bool leavesWait;

	//extra
	public static int TouchBush{get;set;}
	/*
	 *	METHODS 
	 * */

	public void Reset()
	{

		//reset poacher
		if(HasPoacher)
		{
			Poacher.Reset();
		}
		//hide spikes
		if(HasSpikes)
		{
			treeSpike.SetActive(false);
		}
		if(HasDoubleSpikes)
		{
			treeSpike2.SetActive(false);
		}

		// The flags are cleared only after hiding, because the checks above depend on them.
		HasPoacher = false;
		HasSpikes = false;
		HasDoubleSpikes = false;
	}

	public void AdjustPoacherLoc(float nudge)
	{
		Poacher.transform.Translate(Vector3.up*nudge);
	}
	/// <summary>
	/// Set HasPoacher or HasDoubleSpikes before calling, since they choose the layout; if both are
	/// set, the poacher branch wins.
	/// </summary>
	public void SpawnSpikes()
	{
		HasSpikes = true;
		//keeps spikes in the lower half when there is a poacher
		if(HasPoacher)
		{
			float bottom = TreeObjectSpawnMarkerBottom.transform.position.y;
			float top = TreeObjectSpawnMarkerTop.transform.position.y;
			// Example: a bottom of -2 and a top of 4 give a middle of 1, so the spike lands
			// between -2 and 1.
			float middle = bottom + Mathf.Abs(top - bottom)/2;
			float randomY = Random.Range(bottom,middle);
			treeSpike.transform.localPosition = new Vector3(0,randomY);
			treeSpike.SetActive(true);

			HasDoubleSpikes = false;
		}
		else if(HasDoubleSpikes)
		{
			//set parent of hidden spikes to the parent of the first spikes
			treeSpike2.transform.parent = treeSpike.transform.parent;

			//set first spikes
			float bottom = TreeObjectSpawnMarkerBottom.transform.position.y;
			float top = TreeObjectSpawnMarkerTop.transform.position.y;
			float middle = bottom + Mathf.Abs(top - bottom)/2;
			float randomY = Random.Range(middle,top);
			treeSpike.SetActive(true);
			treeSpike.transform.localPosition = new Vector3(0, randomY);

			//set hidden spikes
			float randomY2 = Random.Range(bottom,middle);
			treeSpike2.transform.localPosition = new Vector3 (0,randomY2);
			treeSpike2.SetActive (true);
			
			// Double spikes and a poacher exclude each other, so this clears the poacher flag.
			HasPoacher = false;
		}
		else 
		{
			//normal spikes
			float randomY = Random.Range (TreeObjectSpawnMarkerBottom.transform.position.y, TreeObjectSpawnMarkerTop.transform.position.y);
			treeSpike.SetActive (true);
			treeSpike.transform.localPosition = new Vector3(0, randomY);
		}
	}

	void Start()
	{
		//default
		RustleBush = false;
		RustleLeaves = false;
		HasPoacher = false;
		HasDoubleSpikes = false;
		// The field is static, so each tree's Start resets the counter shared by all trees.
		TouchBush = 0;
		bushAnim = TreeBush.GetComponent<Animator>();
		leavesAnim = TreeLeaves.GetComponent<Animator>();
		bushWait = true;
		leavesWait = true;

	}

	void Update()
	{
		// While paused, rustle requests stay pending until play resumes.
		if(GameManager.Paused)
			return;

		//animations
		AnimatorStateInfo bushAnimState = bushAnim.GetCurrentAnimatorStateInfo(0);
		AnimatorStateInfo leavesAnimState = leavesAnim.GetCurrentAnimatorStateInfo(0);

		//turn anim on or off
		if(RustleBush)
		{
			// The animator runs only for the length of one rustle.
			bushAnim.enabled = true;
			bushAnim.SetTrigger(GameConstants.ANIM_STRING_RUSTLE);
			SoundManager.PlaySfx(SoundManager.SfxIndex.RUSTLE);
			RustleBush = false;
		}
		else if(bushAnimState.IsTag(GameConstants.ANIM_STRING_RUSTLE))
		{
			// Marks that a rustle played, so the idle check below can switch the animator off.
			bushWait = true;
		}
		else if(bushWait && bushAnimState.IsTag(GameConstants.ANIM_STRING_IDLE))
		{
			// Turns the animator off while idle; the next rustle re-enables it.
			bushAnim.enabled = false;
			bushWait = false;
		}

		//leaves anim
		if(RustleLeaves)
		{
			leavesAnim.enabled = true;
			leavesAnim.SetTrigger(GameConstants.ANIM_STRING_RUSTLE);
			SoundManager.PlaySfx(SoundManager.SfxIndex.RUSTLE);
			RustleLeaves = false;
		}
		else if (leavesAnimState.IsTag(GameConstants.ANIM_STRING_RUSTLE))
		{
			leavesWait = true;
		}
		else if(leavesWait && leavesAnimState.IsTag(GameConstants.ANIM_STRING_IDLE))
		{
			leavesAnim.enabled = false;
			leavesWait = false;
		}
	}
}
