/*
 * On Start it passes each listed rival's car view, start position and rotation to
 * GameManager.InitCar, then appends the rival to botList; the class is reachable via a static
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class RivalController : MonoBehaviour
{
    public static RivalController instance;

    public List<Rival> rivals;
    public List<Rival> botList = new List<Rival>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        foreach (Rival rival in rivals)
        {
            GameManager.instance.InitCar(rival.rivalCar.GetComponent<CarView>(), rival.startPosition.position, rival.startPosition.eulerAngles, true);
            botList.Add(rival);
        }
    }
}
