/*
 * Counts pieces entering a trigger by their tag, hides each piece after a delay and toggles a
 * shared object ob. OnTriggerEnter stores the piece in obj, then HideLater queues it with its due
 * time and schedules deActivate. deActivate hides the earliest due piece and resets the dice mode.
 * When the P1 or P3 count reaches 4, Winner shows the matching win object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Triggera : MonoBehaviour
{
    /// <summary>
    /// Pass counts are static, so every instance shares them and they outlive scene reloads.
    /// </summary>
    [NonSerialized]
    public static int P1Pass;
    [NonSerialized]
    private static int P2Pass;
    [NonSerialized]
    public static int P3Pass;
    [NonSerialized]
    private static int P4Pass;
    private GameObject obj;
    private GameObject obj1;
    // Each entering piece with the time its deActivate is due.
    private List<KeyValuePair<float, GameObject>> arriving = new List<KeyValuePair<float, GameObject>>();
    public Moving_Dice Moving_DiceComponent;
    public GameObject Win1;
    public GameObject Win2;
    public GameObject ob;
    public Cpu_Control cpuScript1;
    public Game_Control gameScript1;
    
    public void Start()
    {
        this.Win1.SetActive(false);
        this.Win2.SetActive(false);
        // Only these two are zeroed here, and Update compares them with 4.
        Triggera.P1Pass = 0;
        Triggera.P3Pass = 0;
        
        cpuScript1 = GameObject.Find("CPU").GetComponent<Cpu_Control>();
        gameScript1 = GameObject.Find("game").GetComponent<Game_Control>();
    }
    
    public void Update()
    {
        // This check runs every frame, so Winner repeats each frame while a count stays at 4.
        if (Triggera.P1Pass == 4)
        {
            this.Winner();
        }
        if (Triggera.P3Pass == 4)
        {
            this.Winner();
        }
    }
    
    public virtual void Winner()
    {
        if (Triggera.P1Pass == 4)
        {
            this.Win1.SetActive(true);
            PlayerPrefs.SetInt("Ad", 1);
            PlayerPrefs.Save();
        }
        if (Triggera.P3Pass == 4)
        {
            this.Win2.SetActive(true);
            PlayerPrefs.SetInt("Ad", 1);
            PlayerPrefs.Save();
        }
    }
    
    public virtual void OnTriggerEnter(Collider otherObj)
    {
        this.obj = otherObj.gameObject;
        print("collision " + this.obj);
        if (otherObj.tag == "P1")
        {
            // For P1, the piece hides after 0.2 s, while ob stays shown until de runs at 3 s.
            this.ob.SetActive(true);
            this.HideLater(0.2f);
            Invoke("de", 3f);
            Triggera.P1Pass++;
            print("MOved");
        }
        if (otherObj.tag == "P2")
        {
            // P2 and P4 hide ob at once and only log a message when their count reaches 4.
            this.HideLater(3f);
            Triggera.P2Pass++;
            this.ob.SetActive(false);
            if (Triggera.P2Pass >= 4)
            {
                print("p2 win");
            }
        }
        if (otherObj.tag == "P3")
        {
            this.ob.SetActive(true);
            this.HideLater(3f);
            Invoke("de", 3f);
            Triggera.P3Pass++;
        }
        if (otherObj.tag == "P4")
        {
            this.HideLater(3f);
            Triggera.P4Pass++;
            this.ob.SetActive(false);
            if (Triggera.P4Pass >= 4)
            {
                print("p4 win");
            }
        }
    }
    
    // Hides the entering piece after delay, through deActivate.
    private void HideLater(float delay)
    {
        Invoke("deActivate", delay);
        // For example, entries at t=10 with 3 s and at t=11 with 0.2 s give keys 13 and 11.2, so
        // the call at 11.2 hides the second piece.
        this.arriving.Add(new KeyValuePair<float, GameObject>(Time.time + delay, this.obj));
    }
    
    private void deActivate()
    {
        // Hides the piece due first, so a second entry within the delay waits for its own call.
        int first = 0;
        for (int i = 1; i < this.arriving.Count; i++)
            if (this.arriving[i].Key < this.arriving[first].Key)
                first = i;
        this.arriving[first].Value.SetActive(false);
        this.arriving.RemoveAt(first);
        // Both deActivate and de reset the dice mode, so a P1 or P3 entry resets it twice.
        Moving_DiceComponent.resetDiceMode();
        print("P1Pass" + Triggera.P1Pass);
        print("P3Pass" + Triggera.P3Pass);
    }
    
    private void de()
    {
        this.ob.SetActive(false);
        Moving_DiceComponent.resetDiceMode();
    }
}
