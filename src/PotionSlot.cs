/*
 * Drives one potion slot in the UI, tied by its sibling position to the same entry in the static
 * PotionsManager.potions array. Start loads this player's saved activation time for the slot.
 * While the potion is active, Update counts down from that time and calls disablePotion when time
 * runs out. usePotion applies the boost to a mine by scaling its XP rate, animation and particles.
 * disablePotion undoes those changes and frees the potion.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PotionSlot : MonoBehaviour
{
    public int index;
    public Image potionImage;
    public Text speedText;
    public Text daysText;
    public Text timeLeftText;
    public Text amountText;
    public Button btn;
    public Potion potion;
    public GameObject preview;
    public ulong lastPotionUse = 0;
    public string username;
    public float animationSpeedWeight = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        // The slot's order among its siblings must match the order of the potions array, or the
        // slot shows and changes the wrong potion.
        index = transform.GetSiblingIndex();
        // Potion is a struct, so this field holds a snapshot taken at Start, while amount, active
        // and usedBy are read live from the array.
        potion = PotionsManager.potions[index];
        username = PlayerPrefs.GetString("LoginUsername");
        if (username == string.Empty)
        {
            username = "Guest";
        }

        // The key combines the username with the slot index, so each player and each slot keeps
        // its own saved time, stored as a tick count in a string.
        if (ES2.Exists(username + ".sg?tag=lastPotionUse" + index))
        {
            lastPotionUse = ulong.Parse(ES2.Load<string>(username + ".sg?tag=lastPotionUse" + index));
        }


        potionImage.sprite = potion.sprite;
        speedText.text = potion.speed.ToString();
        amountText.text = "Amount: " + PotionsManager.potions[index].amount;
        // Duration is stored in seconds, so 259200 / 86400 shows 3 and 604800 shows 7.
        daysText.text = (PotionsManager.potions[index].duration / 86400).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        amountText.text = "Amount: " + PotionsManager.potions[index].amount;
        if (PotionsManager.potions[index].active == true)
        {
            preview.SetActive(false);
            timeLeftText.gameObject.SetActive(true);

            ulong current = (ulong)DateTime.Now.Ticks;

            // DateTime ticks are 100-nanosecond units, so dividing by 10,000,000 below gives whole
            // seconds elapsed.
            ulong lastUsed = current - lastPotionUse;



            UInt64 newLastUsed = lastUsed / 10000000;
            int newDuration = PotionsManager.potions[index].duration - (int)newLastUsed;
            string local = string.Empty;
            // For example, with duration 259200 and 3700 s elapsed, 255500 / 3600 = 70 gives "70
            // Hours left!". With 125 s left it shows "02 Minutes", and with 45 s it shows "45
            // Seconds".
            if (newDuration / 3600 > 0)
            {
                local = (newDuration / 3600) + " Hours";
            }
            else if (newDuration / 60 > 0)
            {
                local = ((newDuration / 60).ToString("00")) + " Minutes";
            }
            else
            {
                local += (newDuration % 60).ToString("00") + " Seconds";
            }

            timeLeftText.text = local + " left!";

            // Runs on the first frame after time runs out, including after a restart, because the
            // start time was loaded from the save.
            if (newDuration <= 0)
            {
                disablePotion();
            }
        }
    }

    /// <returns>True if you can use a potion, false if with that index already used potion</returns>
    public bool usePotion(int index, int mineIndex)
    {
        // Refuses if any potion already points at this mine, so a mine holds at most one boost at
        // a time.
        foreach (Potion potionn in PotionsManager.potions)
        {
            if (potionn.usedBy == mineIndex)
            {
                Debug.Log("Mine already boosted!");
                return false;
            }
        }
        if (PotionsManager.potions[index].amount > 0 && PotionsManager.potions[index].active == false)
        {

            PotionsManager.potions[index].active = true;
            PotionsManager.potions[index].amount -= 1;
            PotionsManager.potions[index].usedBy = mineIndex;

            amountText.text = "Amount: " + PotionsManager.potions[index].amount;

            if (Mine.mines[mineIndex] != null)
            {
                // The boost uses the speed from this slot's Start snapshot. disablePotion divides
                // xpPerSec by the same value to undo it.
                Mine.mines[mineIndex].xpPerSec *= potion.speed;
                Mine.mines[mineIndex].speedText.text = "x" + potion.speed.ToString();
                Mine.mines[mineIndex].speed = potion.speed;
                Color32 potionColor = Color.white;
                // Speeds other than 2, 3 and 5 keep the text white.
                switch (potion.speed)
                {
                    case 2:
                        potionColor = new Color32(255, 0, 91, 255);
                        break;
                    case 3:
                        potionColor = new Color32(144, 239, 8, 255);
                        break;
                    case 5:
                        potionColor = new Color32(104, 3, 192, 255);
                        break;
                }


                Mine.mines[mineIndex].speedText.color = potionColor;
                // The animation is scaled more gently than XP: with speed 3 and weight 0.5, the
                // animator and particle speeds are multiplied by 1.5.
                Mine.mines[mineIndex].minerLM.GetComponent<Animator>().speed *= potion.speed * animationSpeedWeight;
                ParticleSystem.MainModule module = Mine.mines[mineIndex].groundParticles.main;
                module.simulationSpeed *= potion.speed * animationSpeedWeight;
            }
            else
            {
                Debug.Log("Mine is missing!");
            }

            Debug.Log("Potion" + index + " Amount: " + potion.amount + " Active:" + potion.active + " On Mine: " + mineIndex);

            lastPotionUse = (ulong)DateTime.Now.Ticks;
            // Saves the start time so that Start can resume the countdown in a later session.
            ES2.Save(DateTime.Now.Ticks.ToString(), username + ".sg?tag=lastPotionUse" + index);

            Debug.Log(username + "lastPotionUseSave: " + lastPotionUse + "i: " + index);
            return true;
        }
        else
        {
            Debug.Log("Potion not activated!");
            return false;
        }
    }

    private void disablePotion()
    {
        preview.SetActive(true);
        timeLeftText.gameObject.SetActive(false);

        if (PotionsManager.potions[index].usedBy != -1)
        {
            // usedBy is the mine index stored by usePotion.
            Mine currentMine = Mine.mines[PotionsManager.potions[index].usedBy];
            currentMine.xpPerSec /= potion.speed;
            // Speeds are set back to 1 instead of divided, so any other change made to the
            // animator or particle speed is also lost.
            currentMine.speed = 1;
            currentMine.speedText.text = "x" + 1;

            currentMine.speedText.color = Color.white;


            currentMine.miner.GetComponent<Animator>().speed = 1;
            currentMine.minerLM.GetComponent<Animator>().speed = 1;
            ParticleSystem.MainModule module = currentMine.groundParticles.main;
            module.simulationSpeed = 1;


            // Clearing active and usedBy lets this potion and its mine be used again.
            PotionsManager.potions[index].active = false;
            PotionsManager.potions[index].usedBy = -1;
        }
        else
        {
            Debug.Log("ERROR! Potion usedBy: " + PotionsManager.potions[index].usedBy);
        }
    }
}
