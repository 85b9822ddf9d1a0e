/*
 * Every 0.1 seconds, scans MaxNoOfTargetsArr and sets target to the last entry that is non-null
 * and active; if none qualifies, target keeps its previous value.
 */
using UnityEngine;

public class TagretsOfArrow : MonoBehaviour
{
    public Transform target;
    public Transform[] MaxNoOfTargetsArr;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("CheckingTargetArr", 0.1f, 0.1f);
    }

    //----------------------------------
    void CheckingTargetArr()
    {
        for (int i = 0; i < MaxNoOfTargetsArr.Length; i++)
        {
            // Destroyed targets compare equal to null in Unity and fall to the else branch.
            if (MaxNoOfTargetsArr[i] != null)
            {
                if (MaxNoOfTargetsArr[i].gameObject.activeSelf)
                {
                    target = MaxNoOfTargetsArr[i];
                }
            }
            else
            {
                Debug.Log("aik tu gya");
            }
        }
    }
}
