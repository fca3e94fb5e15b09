/*
 * Runs one timed round of the current level. Each enable resets the capsule, plate system, timer
 * and plates, instantiates the level prefab under Arena, collects its Donut components and
 * rebuilds the objective cells. Each frame counts the timer down, recolours the clock and calls
 * Defeat when time runs out. When the static Verify flag is set, Victory counts the matching
 * donuts against every objective and switches to the victory or fail state. VictoryScreen is given
 * the same objective list, so both screens show the same goals.
 */
using Dreamteck.Splines;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StatePlay : Process
{
    public enum Recipe
    {
        PinkC,
        GreenC,
        BlueC,
        BrownC,
        PinkM,
        GreenM,
        BlueM,
        BrownM
    }
    public enum SKIN
    {
        COLA,
        EIGHTUP,
        DRSALT,
        BLUSH,
        BOUNCY
    }

    public Transform Arena;
    public Transform CapsOrigins;
    public Transform[] Plates;
    public Transform ObjectiveContent;

    /// <summary>
    /// A static one-shot request: Update clears it and runs Victory. It starts true, so the first
    /// frame after load performs one check.
    /// </summary>
    public static bool Verify = true;

    private List<Level.Objective> objectives;
   
    public Dessert.FLAVOUR currentflavour;
    public Dessert.TOPPING currenttopping;

    public StateVictory VictoryScreen;
    public static StatePlay Instance;
    public StateLevel stateLevel;
    public Material materialFlavour;
    public List<ParticleSystem> psFlavour;
    public CelluleObjectif CelluleObjectivePrefab;

    public static int CurrentLevel;

    public AudioSource source;

    public Collider groundCollider;
    public Camera camera3D;

    public AudioSource sfxSource2;
    public AudioClip bounce;

    /// <summary>
    /// This flag is static, so it survives re-enables; OnEnable starts the music only while the
    /// flag is false, and OnClickQuit clears it.
    /// </summary>
    public static bool audioplay = false;

    public GameObject plateSystem;
    public GameObject plateOrigin;

    public GameObject borneMin;
    public GameObject borneMax;

    public GameObject[] spawner;
    public GameObject platespawner;

    public GameObject donut;
    public GameObject plate;
    public TextMeshProUGUI scoreTxt;
    public TextMeshProUGUI ObjectiveTxt;
    public float score;
    private Donut[] donuts;

    public ParticleSystem stars;
    public GameObject[] bonusIm;
    public AudioClip[] bonusSd;
    public AudioSource sfxSource;

    public Material caps;
    public GameObject capsule;

    SKIN currentskin;
    public List<Texture2D> SkinList;

    private float time;
    public TextMeshProUGUI TimerText;
    public Image ClockFill;
    public float MaxTime;

    void OnEnable()
    {
        if(audioplay==false)
        {
            source.Play();
            audioplay = true;
        }
    
        score = 0;
        // Returns the capsule to its origin, at rest and turned 90 degrees about y, before the new
        // round.
        capsule.transform.position = CapsOrigins.position;
        capsule.GetComponent<Rigidbody>().velocity = Vector3.zero;
        capsule.transform.eulerAngles = new Vector3(0, 90, 0);
        plateSystem.transform.position = plateOrigin.transform.position;
        this.time = this.MaxTime;
        ClockFill.color = Color.white;
        // Removes the children from the last index down, emptying every plate of donuts left from
        // the previous round.
        for (int i = Plates.Length - 1; i >= 0; i--)
        {
            for (int j = Plates[i].childCount - 1; j >= 0; j--)
            {
                Destroy(Plates[i].GetChild(j).gameObject);

            }
        }

        // The static CurrentLevel must index a valid entry of Levels.Instance.Level before this
        // state is enabled.
        objectives = Levels.Instance.Level[CurrentLevel].ObjectiveList;
        VictoryScreen.objectives = objectives;
        foreach (Transform tr in Arena)
        {
            Destroy(tr.gameObject);
        }
        GameObject goLevel = Instantiate(Levels.Instance.Level[CurrentLevel].LevelPrefab, Arena);

        // The donuts array is read from the new prefab only, so the old Arena children, which are
        // merely queued for destruction, are not counted.
        donuts = goLevel.GetComponentsInChildren<Donut>();

        currentflavour = Dessert.FLAVOUR.CHOCOLATE;
        currenttopping = Dessert.TOPPING.SPRINKLES;
        RefreshFlavour();

        RefreshObjectives();
        // This loop calls CountDonuts for its side effect: donuts that already match an objective
        // are snapped onto plates. The return stops the pass at the first unmet objective.
        foreach (Level.Objective o in objectives)
        {
            if (CountDonuts(o.Dessert) < o.Count)
            {
                return;
            }
        }
    }
    void Start()
    {
        // Start runs after the first OnEnable, so Instance is not yet set during that first
        // enable.
        Instance = this;
        time = MaxTime;
    }

    public void SetSkin(SKIN newSkin)
    {
        currentskin = newSkin;

        // The SKIN value's ordinal indexes SkinList, so the list needs one texture per SKIN in
        // declaration order; for example, BLUSH uses index 3.
        caps.mainTexture = SkinList[(int)newSkin];

    }

    void Update()
    {

        if (Verify == true)
        {
            Verify = false;
            Victory();

        }
        // The score is shown with a leading zero; for example, 5 shows as 05.
        scoreTxt.text = ("0" + score.ToString());

        this.time -= Time.deltaTime;
        this.TimerText.text = ((int)this.time).ToString();
        this.ClockFill.fillAmount = this.time / this.MaxTime;
        // For example, with MaxTime 60 the clock is white above 30 seconds, yellow below 30 and
        // red below 15.
        if (this.time < this.MaxTime / 2)
        {
            this.ClockFill.color = Color.yellow;
            if (this.time < this.MaxTime / 4)
            {
                this.ClockFill.color = Color.red;
            }
        }
        if (this.time < 0)
        {
            this.time = 0;
            Defeat();
        }

    }
    public void OnClickQuit()
    {
        audioplay = false;
        source.Stop();
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }


    /// <summary>
    /// Picks a bonus tier using exclusive bounds: 51–99 gives 1 and 150 gives 2. Scores up to 50,
    /// exactly 100, 200 or 300, and anything from 400 up give 0. The tier indexes both bonusSd and
    /// bonusIm, which therefore need five entries. Run this with StartCoroutine; it hides the stars
    /// and the image after one second.
    /// </summary>
    public IEnumerator OnScoreUpdate()
    {
        Debug.Log("enum");

        int number = 0;
        if (score < 100 && score > 50)
        {
            number = 1;
        }
        else if (score < 200 && score > 100)
        {
            number = 2;
        }
        else if (score < 300 && score > 200)
        {
            number = 3;
        }
        else if (score < 400 && score > 300)
        {
            number = 4;
        }

        stars.gameObject.SetActive(true);
        stars.Play();
        // The bonus sound is skipped while the capsule's Caps component reports that it is
        // playing.
        if (capsule.GetComponent<Caps>().playingsound == false)
        {
            sfxSource.clip = bonusSd[number];
            sfxSource.Play();
        }
        bonusIm[number].SetActive(true);
        // The image grows from zero after a 0.5 second delay lasting 0.5 seconds, so it reaches
        // full size just as the one-second wait ends.
        iTween.ScaleFrom(bonusIm[number], iTween.Hash(
            "scale", Vector3.zero,
            "delay", 0.5f,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeOutBounce

        ));
        yield return new WaitForSeconds(1f);
        bonusIm[number].SetActive(false);
        stars.gameObject.SetActive(false);

    }
    public void SpawnDonut()
    {
        Instantiate(donut, spawner[Random.Range(0, spawner.Length)].transform.position, donut.transform.rotation);
    }
    public void SpawnPlate()
    {
        Instantiate(plate, platespawner.transform.position, plate.transform.rotation);
    }

    /// <summary>
    /// An objective passes when at least Count donuts match it. The first unmet objective ends the
    /// check, and Defeat runs only if its match count reaches donuts.Length. When all objectives
    /// pass, the level is marked completed and the victory state is entered.
    /// </summary>
    public void Victory()
    {
        foreach (Level.Objective o in objectives)
        {
            int count = CountDonuts(o.Dessert);
            if (count < o.Count)
            {
                if (count >= donuts.Length)
                {
                    Defeat();
                }
                return;
            }
        }
        stateLevel.completed[CurrentLevel] = true;
        StateMachine.Instance.SetState(StateMachine.STATE.VICTORY);

    }
    /// <summary>
    /// Matches a donut only when type, flavour and topping are all equal. Each match also plays the
    /// bounce clip and is parented and frozen on the next plate, so the nth match sits on
    /// Plates[n-1].
    /// </summary>
    int CountDonuts(Dessert dessert)
    {
        int count = 0;
        foreach (Donut d in donuts)
        {
            if (d.dessert.Flavour == dessert.Flavour && d.dessert.Topping == dessert.Topping && d.dessert.Type == dessert.Type)
            {
                count++;
                sfxSource2.clip = bounce;
                sfxSource2.Play();
                d.transform.position = Plates[count - 1].position;
                d.transform.parent = Plates[count - 1];
                d.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
        return count;
    }
    public void Defeat()
    {
        ClockFill.color = Color.white;
        StateMachine.Instance.SetState(StateMachine.STATE.FAIL);
    }
    public void OnClickChangeFlavour()
    {
        // Wraps at COUNT back to CHOCOLATE, so the cycle is chocolate, strawberry, mint and never
        // reaches NONE.
        currentflavour++;
        if (currentflavour == Dessert.FLAVOUR.COUNT)
            currentflavour = Dessert.FLAVOUR.CHOCOLATE;
        RefreshFlavour();
    }
    public void RefreshFlavour()
    {
        Color c = Dessert.GetFlavourColor(currentflavour);
        // The same colour goes to both shader properties of the shared material and to every
        // listed particle system.
        materialFlavour.SetColor("_Color", c);
        materialFlavour.SetColor("_ShapeColor", c);
        foreach (ParticleSystem ps in psFlavour)
        {
            ps.startColor = c;
        }

    }

    void RefreshObjectives()
    {
        // The old cells are queued for destruction, then one cell is created for each objective.
        foreach (Transform tr in ObjectiveContent)
        {
            Destroy(tr.gameObject);
        }

        foreach (Level.Objective o in objectives)
        {
            CelluleObjectif cell = Instantiate(CelluleObjectivePrefab, ObjectiveContent);
            cell.Init(o.Dessert, o.Count);
        }
    }
}
