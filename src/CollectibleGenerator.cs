/*
 * Spawns coin formations and scrolls them left. Start fills a pool of 70 inactive coins parked at
 * x=30 and scales the spawn interval by level. On each unpaused frame, while ScrollSpeed is
 * positive and StartCollectibles is set, the first formation appears at once. After that, each
 * listed coin moves left, a new formation spawns once timeBeforeSpawn has passed since LastSpawn,
 * and coins past vanishMarker go back to the pool. LINE, TRIANGLE and SQUARE take pooled coins in
 * round-robin order; HOBBI creates new coins in a fixed grid and pauses normal spawning for
 * HobbiDuration.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectibleGenerator : MonoBehaviour {

    public enum SpawnType { LINE, TRIANGLE, SQUARE, HOBBI }

    public float minTime;
    public float maxTime;
    public GameObject coinPrefab;
    public GameObject powerUpPrefab;
    public GameObject spawnMarker;
    public GameObject playerMarker;
    public GameObject roofMarker;
    public GameObject groundMarker;
    public GameObject vanishMarker;

    /// <summary>
    /// Holds all 70 pooled coins, active or not; collectibleList holds only the coins currently
    /// being scrolled.
    /// </summary>
    private List<GameObject> collectiblePool;
    public List<GameObject> collectibleList;
    /// <summary>
    /// Index of the next pool coin to hand out; it wraps from the last slot back to 0.
    /// </summary>
    public int poolPointer;

    private float HobbiDuration = 12;
    private float timeBeforeSpawn;
    private float scrollSpeed;
    private bool lastSpawnTypeHobbi;
    private float HobbiTimer;
    private float LastSpawn;
    private bool firstCollectible;

    /// <summary>
    /// Start resets this static flag to false; scrolling and spawning wait until it becomes true.
    /// </summary>
    public static bool StartCollectibles = false;



    // Use this for initialization
    void Start () {
        collectibleList = new List<GameObject>();
        collectiblePool = new List<GameObject>();
        StartCollectibles = false;
        LastSpawn = 0;
        firstCollectible = true;

        float levelAdjustment = 1.0f;
        // The factor stretches both spawn-gap bounds: at level 1 they are twice the base
        // constants, and at level 6 and above 1.3 times.
        switch(GameManager.Level)
        {
            case 1: levelAdjustment = 2f; break;
            case 2: levelAdjustment = 1.7f; break;
            case 3: levelAdjustment = 1.7f; break;
            case 4: levelAdjustment = 1.5f; break;
            case 5: levelAdjustment = 1.5f; break;
            default: levelAdjustment = 1.3f; break;
        }

        minTime = GameConstants.MIN_TIME_BEFORE_COLLECTIBLE * levelAdjustment;
        maxTime = GameConstants.MAX_TIME_BEFORE_COLLECTIBLE * levelAdjustment;

        // A formation needs at most 16 coins (a 4x4 square) or 15 (a 5-column triangle), well
        // within the 70 pooled here.
        for (int i = 0; i < 70; i++)
        {
            GameObject coin = (GameObject)Instantiate(coinPrefab, new Vector3(30, 0, 0), Quaternion.identity);
            coin.name = "collectible_" + i;
            coin.SetActive(false);
            collectiblePool.Add(coin);
            coin.transform.parent = this.transform;
        }

        poolPointer = 0;
    }
	
	// Update is called once per frame
	void Update () {


        // While paused, LastSpawn keeps moving to the current time so the paused span does not
        // count toward the next spawn; a LastSpawn of 0, before any spawn, is left as is.
        if(GameManager.Paused)
        {
            // Keep resetting lastSpawn while paused
            if(LastSpawn > 0)
            {
                LastSpawn = GameManager.GameTimer;
            }
        }
        
        
        else
        {
            int listSize = collectibleList.Count;
            scrollSpeed = GameManager.ScrollSpeed;
            
            if (scrollSpeed > 0 && StartCollectibles == true)
            {
                // The first formation skips the timeBeforeSpawn wait, and the return skips
                // scrolling for that frame.
                if (listSize == 0 && firstCollectible)
                {
                    SpawnCollectible(GetRandomEnum<SpawnType>(), spawnMarker.transform.position);
                    listSize = collectibleList.Count;

                    firstCollectible = false;
                    return;
                }

                // Hobbi Spawn
                if (lastSpawnTypeHobbi)
                {
                    // Once HobbiDuration (12 GameTimer units) has passed since the grid spawned,
                    // clearing the list drops every coin in it, so this component no longer moves
                    // or recycles those coins.
                    if (GameManager.GameTimer - HobbiTimer > HobbiDuration)
                    {
                        collectibleList.Clear();
                        SpawnCollectible(GetRandomEnum<SpawnType>(), spawnMarker.transform.position);
                        lastSpawnTypeHobbi = false;
                        listSize = collectibleList.Count;

                        HobbiTimer = 0;
                    }
                }
                else
                {
                    // normal Spawn
                }

                foreach (GameObject collectible in collectibleList)
                {
                    if (collectible != null)
                    {
                        collectible.transform.Translate(Vector3.left * Time.deltaTime * scrollSpeed);
                    }
                }

                // While a HOBBI grid is active, no new formation is spawned and no coin is checked
                // against vanishMarker.
                if (lastSpawnTypeHobbi)
                    return;

                // timeBeforeSpawn is drawn again after every spawn, so the gaps vary between
                // minTime and maxTime.
                if (timeBeforeSpawn <= (GameManager.GameTimer - LastSpawn))
                {
                    SpawnCollectible(GetRandomEnum<SpawnType>(), spawnMarker.transform.position);
                }

                for (int i = 0; i < collectibleList.Count; i++)
                {
                    GameObject collectible = collectibleList[i];

                    if (collectible != null)
                    {
                        // A coin past vanishMarker is removed from the list, deactivated and
                        // parked at x=30 so the pool can hand it out again.
                        if (collectible.transform.position.x < vanishMarker.transform.position.x)
                        {
                            collectibleList.RemoveAt(i);
                            collectible.SetActive(false);
                            collectible.transform.position = new Vector3(30, 0, 0);
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Reads the enum's values in declaration order and returns the one at an index drawn from
    /// Random.Range.
    /// </summary>
    private static T GetRandomEnum<T>()
    {
        System.Array values = System.Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length - 1));
    }

    /// <summary>
    /// Says whether a coin goes at row i (0 to 4) and column j (0 to 26) of the HOBBI grid; rows 0
    /// and 4, and rows 1 and 3, share their gaps. Example: i=2, j=6 gives false, so that cell stays
    /// empty.
    /// </summary>
    private static bool SpawnCollectibleHobbi(int i, int j)
    {
        // Left Column
        if (i == 0 || i == 4)
        {
            if ((j > 1 && j < 4) || (j > 5 && j < 8) 
                || (j > 10 && j < 13) || (j > 16 && j < 19) 
                || (j > 22 && j < 25))
            {
                return false;
            }
        }
        
        // Middle Left Column
        if (i == 1 || i == 3)
        {
            if ((j > 1 && j < 4) || (j == 6) 
                || (j > 7 && j < 11) || (j == 12) 
                || (j > 14 && j < 17) || (j == 18) 
                || (j > 20 && j < 23) || (j == 24))
            {
                return false;
            }
        }
        
        // Middle Column
        if (i == 2)
        {
            if ((j == 6) || (j > 7 && j < 11) || (j == 12) 
                || (j > 16 && j < 19) || (j > 22 && j < 25))
            {
                return false;
            }
        }


        return true;
    }

    /// <summary>
    /// With 70 pooled coins, a pointer at 69 wraps to 0.
    /// </summary>
    private void IncrementPoolPointer()
    {
        if (poolPointer < collectiblePool.Count - 1)
        { // inclusive
            poolPointer++;
        }
        else
        {
            poolPointer = 0;
        }
    }

    /// <summary>
    /// Takes the coin at poolPointer without checking it; the callers check that it is inactive
    /// first.
    /// </summary>
    private void SpawnCollectible(Vector3 pos)
    {
        GameObject collectible = collectiblePool[poolPointer];
        collectible.transform.position = pos;
        collectibleList.Add (collectible);
        collectible.SetActive (true);
        IncrementPoolPointer ();
    }

    private void SpawnCollectible(SpawnType type, Vector3 spawnPos)
    {
        GameObject collectible;

        int i = 0;

        // collectibles will only spawn from halfway up the roof to the ground so it has to be aware of its total vertical size
        float y = Random.Range(groundMarker.transform.position.y + GameConstants.COLLECTIBLE_DISTANCE_FROM_BOTTOM, roofMarker.transform.position.y - GameConstants.COLLECTIBLE_DISTANCE_FROM_TOP); 

        switch(type)
        {
            case SpawnType.LINE:
                // Random.Range with integers leaves out its upper bound, so a line has 3 to 5
                // coins spaced 0.6 apart.
                int length1 = Random.Range(3, 6);
                
                for(i = 0; i < length1; i++)
                {
                    // If the next pool coin is still active, the pointer does not move, so the
                    // same coin is checked on every remaining step and the formation can come out
                    // shorter or empty.
                    if(collectiblePool[poolPointer].activeSelf == false )
                    {
                        SpawnCollectible(new Vector3(spawnPos.x + 0.6f*i, y, 0));
                    }
                }
                break;
                
            case SpawnType.TRIANGLE:
                int length2 = Random.Range(3, 6);

                // roof containment
                if(y + length2 > roofMarker.transform.position.y - GameConstants.COLLECTIBLE_DISTANCE_FROM_TOP)
                    y -= length2*0.5f;

                for(i = 0; i < length2; i++)
                {
                    for(int j = 0; j < i+1; j++)
                    {
                        if(collectiblePool[poolPointer].activeSelf == false)
                        {
                            // Column i holds i+1 coins, each one 0.3 further left and 0.5 higher;
                            // with length2 3, column 2 holds coins at y+1.5, y+2 and y+2.5.
                            SpawnCollectible(new Vector3(spawnPos.x + 0.6f*i - 0.3f*j, y + (length2+j)*0.5f, 0));
                        }
                    }
                }
                break;
                
            case SpawnType.SQUARE:
                // The square is 2 to 4 coins per side, with columns 0.6 apart and rows 0.5 apart.
                int length3 = Random.Range(2, 5);

                // roof containment
                if(y + length3 > roofMarker.transform.position.y - GameConstants.COLLECTIBLE_DISTANCE_FROM_TOP)
                    y -= length3*0.5f;

                for(i = 0; i < length3; i++)
                {
                    for(int j = 0; j < length3; j++)
                    {
                        if(collectiblePool[poolPointer].activeSelf == false)
                        {
                            SpawnCollectible(new Vector3(spawnPos.x + 0.6f*i, y + j*0.5f, 0));
                        }
                    }
                }
                break;

            case SpawnType.HOBBI:

                // The HOBBI grid sits 5 below the roof. Its coins are created new and parented
                // here rather than taken from the pool, so they do not use pool slots.
                y = roofMarker.transform.position.y - 5f;

                for(i = 0; i < 5; i++)
                {
                    for(int j = 0; j < 27; j++)
                    {
                        if(SpawnCollectibleHobbi(i,j))
                        {
                        collectible = (GameObject)Instantiate(coinPrefab, 
                                                new Vector3(spawnPos.x + 0.6f*j, y + i*0.5f, 0), 
                                                Quaternion.identity);
                        collectibleList.Add (collectible);
                        collectible.transform.parent = this.transform;
                        }
                    }
                }

                HobbiTimer = GameManager.GameTimer;
                lastSpawnTypeHobbi = true;

                break;
        }

        // Every formation, HOBBI included, draws the next gap and stamps LastSpawn.
        timeBeforeSpawn = Random.Range(minTime, maxTime);
        LastSpawn = GameManager.GameTimer;
    }
}
