/*
 * Each collision with an object tagged Traffic subtracts damagePower from Health. While Health
 * stays above zero, the fill image shows the share of health left; otherwise the static
 * OnHealthLose event is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusDamageManager : MonoBehaviour
{  

    public Image fillingImage;
    float totalHealth ;
    

	public float Health = 100;
    public float damagePower = 10;
    public delegate void HealthLose();
    public static event HealthLose OnHealthLose;
    void Start () {
        // The starting Health is kept as the full-bar reference for every later fill ratio.
        totalHealth = Health;
	}

    void OnCollisionEnter(Collision collision)
    {

        if (collision.collider.gameObject.tag.Equals("Traffic"))
        {

            Debug.Log("Apply damage ");
            Health -= damagePower;
            if (Health > 0)
            {
                

                // With the defaults of 100 and 10, one hit leaves 90/100, so the bar shows 0.9.
                fillingImage.fillAmount = (Health / totalHealth);
            }
            else
            {
                OnHealthLose();
            }
        }

    }

}
