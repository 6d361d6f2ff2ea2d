/*
 * Spawns four AI player objects three seconds after the scene starts and hands out copies of
 * inspector-set waypoint arrays as routes. Route selection takes a number from 1 to 3 and replaces
 * the caller's array through a ref parameter; any other number leaves the caller's array
 * untouched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class BallAi : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke most recently, so other scripts can reach this
    /// component through the static field.
    /// </summary>
    public static BallAi inst;

    public Transform[] spawnP;

    public GameObject[] AiPlayer;
    //************************************************************************
    public GameObject AiPS;


    //************************************************************************
    //*************движение.
    public Transform[] path1;
    public Transform[] path2;
    public Transform[] path3;
    public Transform[] path4;
    public Transform[] path5;
    public Transform[] path6;
    public Transform[] path7;
    public Transform[] path8;
    public Transform[] path9;
    public Transform[] path10;
    public Transform[] path11;
    void Awake()
    {
        inst = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(spawnAi());
    }

    /// <summary>
    /// After a three-second wait, places AiPlayer[i] at spawnP[i] for i from 0 to 3, so both arrays
    /// need at least four entries or the loop throws IndexOutOfRangeException.
    /// </summary>
    IEnumerator spawnAi()
    {
        yield return new WaitForSeconds(3);

        for (int i = 0; i < 4; i++)
        {
            // AiPS is overwritten on each pass, so after the loop it refers only to the fourth
            // spawned object.
            AiPS = Instantiate(AiPlayer[i], spawnP[i].position, spawnP[i].rotation);

        }
    }

    /// <summary>
    /// Gives the caller a new array holding the same Transform references, so resizing or
    /// reassigning route does not change the path fields. Choice 1 copies path10, choice 2 copies
    /// path4 and choice 3 copies path3; for example, choice 3 with a five-point path3 yields a
    /// five-element route.
    /// </summary>
    public void SelectYourPath(int choice, ref Transform[] route)
    {
        if (choice == 1)
        {
            route = new Transform[path10.Length];
            for (int i = 0; i < path10.Length; i++)
            {
                route[i] = path10[i];
            }
        }
    
        else if (choice == 2)
        {
            route = new Transform[path4.Length];
            for (int i = 0; i < path4.Length; i++)
            {
                route[i] = path4[i];
            }
        }
        else if (choice == 3)
        {
            route = new Transform[path3.Length];
            for (int i = 0; i < path3.Length; i++)
            {
                route[i] = path3[i];
            }
        }
    }

    /// <summary>
    /// Matches SelectYourPath except that choice 3 copies path11 instead of path3.
    /// </summary>
    public void SelectYourPath2(int choice, ref Transform[] route)
    {
        if (choice == 1)
        {
            route = new Transform[path10.Length];
            for (int i = 0; i < path10.Length; i++)
            {
                route[i] = path10[i];
            }
        }

        else if (choice == 2)
        {
            route = new Transform[path4.Length];
            for (int i = 0; i < path4.Length; i++)
            {
                route[i] = path4[i];
            }
        }
        else if (choice == 3)
        {
            route = new Transform[path11.Length];
            for (int i = 0; i < path11.Length; i++)
            {
                route[i] = path11[i];
            }
        }
    }
}
