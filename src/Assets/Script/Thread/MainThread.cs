/*
 * Single-instance component that reacts to changes of the static vState. Each frame it compares
 * vState with vLastState, runs a switch whose cases are empty, then records the new state. A
 * change is therefore handled only once.
 */
using UnityEngine;

public class MainThread : MonoBehaviour
{
    public static MainThread instance;
    public static Scene vSceneState;      //进入场景状态
    public static State vState;
    public static State vLastState;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }
    void Start()
    {
    }

    void Update()
    {
        if (vState != vLastState)
        {
            switch (vState)
            {
                case State.Logo:

                    break;
                case State.Login:

                    break;
                case State.MainScene:

                    break;

            }
            vLastState = vState;
        }
    }

    
}
