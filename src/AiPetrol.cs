/*
 * Drives an object that grows by absorbing objects tagged "SmI" that enter its trigger. Objects
 * with BallMass 0–3 always add to AiMass and are removed with an effect chosen by BallMass, metal
 * and CarUnqNo. Heavier objects are absorbed only once AiMass reaches a tier for their
 * BallMass/metal pair; until then they get a swapped material while inside the trigger, and
 * OnTriggerExit restores it. Size steps go through BallCamNSize. Absorbed cars are queued and
 * brought back later by CarStart through Invoke. Effects and material swaps are handed to
 * ballControl.insta, tmpSet.inst and the "Particle" pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using SWS;

public class AiPetrol : MonoBehaviour
{
    public Material Atlas_Matsl, Trans_Manual,WareMain, WareTrans, WareChild, WareChildT;
    public int myNo;
    /// <summary>
    /// Candidate objects used to pick TargetT; it is cleared at the end of every small-object
    /// absorption.
    /// </summary>
    public List<GameObject> filterC = new List<GameObject>();
    NavMeshAgent nav;
    public PathManager nacp;
    private GameObject AiPS;
    public GameObject ShadowA;
    public Transform[] patrolWayPoints;
    public float patrolSpeed = 2f;
    /// <summary>
    /// Running total of absorbed BallMass. It gates which heavy objects can be absorbed and drives
    /// the size tiers.
    /// </summary>
    public int AiMass = 5;

    private float A_spd = 10f;
    GameObject[] particle;
    public GameObject wallParti, carParti;
    /// <summary>
    /// Cars waiting to be restored, in the order they were absorbed. Each absorption schedules
    /// exactly one CarStart, which removes exactly one entry.
    /// </summary>
    private Queue<GameObject> cars = new Queue<GameObject>();
    private int carUID;
    public Transform TargetT;
    private Vector3 ballLocScale;
    /// <summary>
    /// Index of the next size tier, from 0 to 5. It only ever increases, so each tier fires once.
    /// </summary>
    int ObjDiff;
    public float radiusA;
    Quaternion rot;
    Vector3 pos;
    Rigidbody rb;
    int BallMass;
    float metal;

    private void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = transform.GetComponent<Rigidbody>();
        particle = new GameObject[5];
        // Overrides any inspector value, so the gizmo sphere is always drawn at radius 20 once
        // play starts.
        radiusA = 20.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Spins the shadow 5 degrees per frame around its own forward axis.
        ShadowA.transform.Rotate(Vector3.forward * 5f);
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Only BallMass 200, 201 and 202 map to wall effects 0, 1 and 2. Other values of 200 or
        // more match the outer test but do nothing.
        if (collision.gameObject.tag == "SmI" && collision.gameObject.GetComponent<objectScript>().BallMass >= 200)
        {
            if (collision.gameObject.GetComponent<objectScript>().BallMass == 200)
            {
                ballControl.insta.BoundwallPart(0, collision.gameObject);
            }
            else if (collision.gameObject.GetComponent<objectScript>().BallMass == 201)
            {
                ballControl.insta.BoundwallPart(1, collision.gameObject);
            }
            else if (collision.gameObject.GetComponent<objectScript>().BallMass == 202)
            {
                ballControl.insta.BoundwallPart(2, collision.gameObject);
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
  
        // Set for every collider that enters, including ones rejected by all the branches below.
        TargetT = other.gameObject.transform;
        
        // The warehouse objects are handled by name only while AiMass is below 220. At 220 or more
        // they fall through to the general heavy-object branch and can be absorbed.
        if (other.gameObject.tag == "SmI" && AiMass < 220 && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Main")
        {
            ballControl.insta.EnterTransExit(other.gameObject, WareTrans);
        }
        else if (other.gameObject.tag == "SmI" && AiMass < 220 && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Child")
        {
            ballControl.insta.EnterTransExit(other.gameObject, WareChildT);
        }
        else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 4)
        {
            
            BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
            metal = other.gameObject.GetComponent<objectScript>().metal;

            // Below 44 nothing heavy can be absorbed, so the object only gets the Trans_Manual
            // material.
            if (AiMass < 44)
            {
                ballControl.insta.EnterTransExit(other.gameObject, Trans_Manual);
            }
            else if (AiMass >= 44 && BallMass == 4 && metal == 3f || AiMass >= 60 && (BallMass == 5 || BallMass == 6 || BallMass == 8) && metal == 4f || AiMass >= 180 && BallMass == 9 && metal == 5f || AiMass >= 120 && BallMass == 7 && metal == 4f || AiMass >= 200 && (BallMass == 10 || BallMass == 12) && (metal == 5f || metal == 5.5f) || (AiMass >= 220 || AiMass >= 350) && ((BallMass >= 11 && BallMass <= 14)) && (metal == 6f || metal == 7f) || AiMass >= 600 && BallMass == 15 && metal == 7f)
            {
                // The condition above is a list of AiMass-threshold and BallMass/metal pairs
                // joined by ||, since && binds tighter. For example, AiMass 50 with BallMass 4 and
                // metal 3 passes and AiMass becomes 54. AiMass 50 with BallMass 5 and metal 4
                // needs 60, so it falls to the else branch. BallCamNSize is not called on this
                // path.
                AiMass += BallMass;
                other.gameObject.GetComponentInChildren<Grenade>().Explode(other.gameObject, gameObject,BallMass);
            }
            else
            {
                ballControl.insta.EnterTransExit(other.gameObject, Trans_Manual);
            }
            
        }
        else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 0 && other.gameObject.GetComponent<objectScript>().BallMass <= 3)
        {
            BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
            metal = other.gameObject.GetComponent<objectScript>().metal;

            // Mass is added before the effect branches, so it counts even when no branch below
            // matches the BallMass/metal pair.
            AiMass += other.gameObject.GetComponent<objectScript>().BallMass;

            // BallMass 1 with metal 0 uses a Grenade when one is present. Otherwise CarUnqNo 21–26
            // each select a particle code, and any other number uses code 0.
            if (other.gameObject.tag == "SmI" && BallMass == 1 && metal == 0f)
            {
                if(other.gameObject.GetComponent<Grenade>() != null)
                {
                    other.gameObject.GetComponent<Grenade>().Explode(other.gameObject, gameObject, BallMass);
                }
                else if(other.gameObject.GetComponent<objectScript>().CarUnqNo==21)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 5);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 22)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 9);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 23)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 10);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 24)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 11);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 25)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 12);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 26)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 3);
                }
                else
                {
                    ballControl.insta.particleCodeN(other.gameObject, 0);
                }
            }
            else if (other.gameObject.tag == "SmI" && BallMass == 1 && metal == 0.5f)
            {
                // Rotates up toward the object's world position taken as a direction from the
                // origin, not toward its surface normal.
                rot = Quaternion.FromToRotation(Vector3.up, other.gameObject.transform.position);
                pos = other.gameObject.transform.position;
                particle[4] = PathologicalGames.PoolManager.Pools["Particle"].Spawn(tmpSet.inst.partCal[4],
                              pos, rot).gameObject;
                other.gameObject.SetActive(false);
                 PathologicalGames.PoolManager.Pools["Particle"].Despawn(particle[4].transform, 5f);
            }
            else if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.6f)
            {
                 ballControl.insta.particleCodeN(other.gameObject, 4);
            }
            else if ((other.gameObject.tag == "SmI" && BallMass == 1 && metal == 1.7f) || (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.7f) || (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.8f) || (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.9f))
            {
                 // The outer test admits only these four BallMass/metal pairs, so one of the three
                 // inner branches always runs.
                 if (other.gameObject.tag == "SmI" && (BallMass == 1 || BallMass == 2) && metal == 1.7f)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 1);
                }
                 else if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.8f)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 2);
                }
                 else if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.9f)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 3);
                }


            }
            else if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1)
            {
                if(other.gameObject.GetComponent<objectScript>().CarUnqNo == 22)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 6);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 23)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 7);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 24)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 8);
                }
                else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 21)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 13);
                }
                else
                {
                    ballControl.insta.particleCodeN(other.gameObject, 0);
                }
            }
            else if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.5f)
            {
                // One shared particle child of wallParti is moved to the absorbed object's first
                // child and replayed for every such hit.
                wallParti.transform.GetChild(0).transform.position = other.transform.GetChild(0).position;
                wallParti.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Play();
                other.gameObject.SetActive(false);
            }
           
           else if (other.gameObject.tag == "SmI" && BallMass == 3 && metal == 2f)
            {
                if(other.gameObject.GetComponent<objectScript>().CarUnqNo == 26)
                {
                    ballControl.insta.particleCodeN(other.gameObject, 3);
                }
                else
                {
                    ballControl.insta.particleCodeN(other.gameObject, 0);
                }
            }
            else if (other.gameObject.tag == "SmI" && BallMass == 3 && metal == 2.5f)
            {
                // CarUnqNo is 1-based while the children of carParti are 0-based. For example,
                // CarUnqNo 3 plays child 2.
                carUID = other.transform.GetComponent<objectScript>().CarUnqNo - 1;
                pos = other.transform.position;
                carParti.transform.GetChild(carUID).transform.position = pos;
                carParti.transform.GetChild(carUID).transform.GetComponent<ParticleSystem>().Play();
                other.transform.gameObject.SetActive(false);
                cars.Enqueue(other.transform.gameObject);
                // CarStart runs after 3 seconds and brings back the cars in the order they were
                // absorbed.
                Invoke("CarStart", 3f);
            }
            else if (other.gameObject.tag == "SmI" && BallMass == 3 && metal == 2.6f)
            {
                other.gameObject.GetComponentInChildren<Grenade>().Explode(other.gameObject, gameObject, BallMass);
            }
            BallCamNSize(AiMass);
              // If the absorbed object was a candidate and is now inactive, it is removed. When
              // more than one candidate remains, a random one becomes the target; Random.Range
              // with ints excludes the upper bound.
              if (other.gameObject.tag == "SmI" && filterC.Contains(other.gameObject) && other.gameObject.activeSelf == false)
              {
                 Debug.Log("solved");
                   filterC.Remove(other.gameObject);
                 if (filterC.Count > 1)
                   {
                        TargetT = filterC[Random.Range(0, filterC.Count)].transform;
                   }
              }
            filterC.Clear();

        }
    }
    private void CarStart()
    {
        // Invoke calls pair one-to-one with Enqueue calls, so this dequeue matches the car
        // absorbed earliest among those still waiting.
        GameObject car = cars.Dequeue();
        // A car with CarNo 20 is dequeued but left inactive. Other cars reappear at the spawn pose
        // stored in tmpSet.inst under their CarNo.
        if (car.transform.GetComponent<objectScript>().CarNo != 20)
        {
            int objNo = car.transform.GetComponent<objectScript>().CarNo;
            car.transform.position = tmpSet.inst.CarPosition[objNo];
            car.transform.rotation = tmpSet.inst.CarRotation[objNo];
            car.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {

        // Exit restores materials without the AiMass < 220 check used on entry. Warehouses get
        // WareMain or WareChild, and every other heavy object gets Atlas_Matsl.
        if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Main")
        {
            ballControl.insta.EnterTransExit(other.gameObject, WareMain);
        }
        else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Child")
        {
            ballControl.insta.EnterTransExit(other.gameObject, WareChild);
        }
        else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 4)
        {
            ballControl.insta.EnterTransExit(other.gameObject, Atlas_Matsl);
        }
    }
    void BallCamNSize(int mass)
    {
        // The tiers start at 44, 60, 100, 170 and 260. Because of else-if, at most one tier
        // advances per call. For example, a jump from 40 to 65 moves ObjDiff only to 1 now, and
        // the next call moves it to 2.
        if (mass >= 44 && ObjDiff == 0)
        {
            ObjDiff++;
            ballControl.insta.incrLocSc(mass, ObjDiff, gameObject);
            // The shadow copies the new local scale, which incrLocSc is expected to have just
            // changed, so the two stay the same size.
            ShadowA.transform.localScale = transform.localScale;
        }
        else if (mass >= 60 && ObjDiff == 1)
        {
            ObjDiff++;
            ballControl.insta.incrLocSc(mass, ObjDiff, gameObject);
            ShadowA.transform.localScale = transform.localScale;
        }
        else if (mass >= 100 && ObjDiff == 2)
        {
            ObjDiff++;
            ballControl.insta.incrLocSc(mass, ObjDiff, gameObject);
            ShadowA.transform.localScale = transform.localScale;
        }
        else if (mass >= 170 && ObjDiff == 3)
        {
            ObjDiff++;
            ballControl.insta.incrLocSc(mass, ObjDiff, gameObject);
            ShadowA.transform.localScale = transform.localScale;
        }
        else if (mass >= 260 && ObjDiff == 4)
        {
            ObjDiff++;
            ballControl.insta.incrLocSc(mass, ObjDiff, gameObject);
            ShadowA.transform.localScale = transform.localScale;
        }
    }
    private void OnDrawGizmos()
    {
        // Shows radiusA in the Scene view around the object.
        Gizmos.DrawWireSphere(transform.position, radiusA);
    }
}
