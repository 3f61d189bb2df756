/*
 * Places cars on eight spawn points for a match. SpavnPlayer must run first: it resets the table
 * of used points, puts the player on a random point, and records the player's car id. Enemies are
 * then set at fixed steps around the ring from the player, or on free points when the count is not
 * 1 to 4. Each car is added to GameManager's car list.
 */
using UnityEngine;

public class SpavnManager : MonoBehaviour {
    PlayerData playerData;

    public Transform[] spavnPoints;
    /// <summary>
    /// One flag per spawn point, set when a car is placed there.
    /// </summary>
    bool[] spavns;
    int playerPoz;

    public GameObject[] PlayersCars;
    public GameObject[] EnemyCars;
    /// <summary>
    /// Slot 0 holds the player's car id and the rest are -1, so the enemy car choice skips only
    /// that id.
    /// </summary>
    int[] idOfChoisenCars;

    public GameManager gameManagerScript = GameManager.instance;

    public void SpavnPlayer(int playerCarId)
    {
        spavns = new bool[8];
        idOfChoisenCars = new int[12] { playerCarId, -1, -1, -1, -1, -1, -1, -1, -1,-1, -1, -1 };
        playerData = PlayerData.instance;

        // The int overload excludes 7, so the player starts on points 0 to 6, never on point 7.
        playerPoz = UnityEngine.Random.Range(0, 7);

        Debug.Log("playerCarId" + playerCarId + "  " + PlayersCars[playerCarId]);
        Debug.Log("playerPoz" + playerPoz + " " + spavnPoints[playerPoz].position);
        spavns[playerPoz] = true;
        GameObject player = Instantiate(PlayersCars[playerCarId], spavnPoints[playerPoz].position, spavnPoints[playerPoz].rotation);
        CarInList playerList = new CarInList(player, player.GetComponent<CarHP>(), 1,false,playerCarId);
        gameManagerScript.carList.Add(playerList);
        Debug.Log("playerPoz spavn id" + playerPoz);
    }

    /// <summary>
    /// Counts 1 to 4 space the enemies evenly around the ring from the player. Example: player on
    /// point 6 with two enemies gives points 1 and 3. Any other count fills free points through
    /// CreateRandom.
    /// </summary>
    public void SpavnEnemis(int numbersOfEnemy)
    {
        switch (numbersOfEnemy)
        {
            case 1:
                CreateEnemy(NextInt(4),ChoiseEnemiCar());
                 
                break;
            case 2:
                CreateEnemy(NextInt(3), ChoiseEnemiCar());

                CreateEnemy(NextInt(5), ChoiseEnemiCar());
               
                break;
            case 3:
                CreateEnemy(NextInt(2), ChoiseEnemiCar());
                CreateEnemy(NextInt(4), ChoiseEnemiCar());
                CreateEnemy(NextInt(6), ChoiseEnemiCar());
                
                break;
            case 4:
                CreateEnemy(NextInt(1), ChoiseEnemiCar());
                CreateEnemy(NextInt(3), ChoiseEnemiCar());
                CreateEnemy(NextInt(5), ChoiseEnemiCar());
                CreateEnemy(NextInt(7), ChoiseEnemiCar());
               
                break;
            default:
                CreateRandom(numbersOfEnemy);
                break;
        }

    }

    public void SpavnVsEnemy(int idVS)
    {
        CreateEnemy(NextInt(4), idVS );
    }
    /// <summary>
    /// Steps forward from the player's point and wraps after 7. Example: from point 6, 4 steps
    /// reach point 2.
    /// </summary>
    int NextInt(int id)
    {
        int spavnId = playerPoz;

        while (id >0)
        {
            id--;
            spavnId++;
            if (spavnId >= 8)
            {
                spavnId = 0;
            }
        }

        return spavnId;
    }

    /// <summary>
    /// For each enemy it takes the lowest-numbered free point; when all eight are used, no car is
    /// made. Seven enemies at most can be placed beside the player.
    /// </summary>
    void CreateRandom(int id)
    {
        for (int i = 0; i < id; i++)
        {
            int gm = UnityEngine.Random.Range(0, 6);
            bool flag = false;

            for (int j = 0; j < 8; j++)
            {
                gm++;
                if (gm >= 8)
                {
                    gm = 0;
                }
                if (!flag)
                    if (!spavns[j])
                    {
                        flag = true;
                        CreateEnemy(j, ChoiseEnemiCar());
                    }
            }
        }
    }

    /// <summary>
    /// Marks the point as used before the car is made, so later placements skip it.
    /// </summary>
    void CreateEnemy(int spavnId,int idEnemyCar)
    {
        spavns[spavnId] = true;
        GameObject enemyCar = Instantiate(EnemyCars[idEnemyCar], spavnPoints[spavnId].position, spavnPoints[spavnId].rotation);
        CarInList enemyCarList = new CarInList(enemyCar, enemyCar.GetComponent<CarHP>(), 1, true, idEnemyCar);
        gameManagerScript.carList.Add(enemyCarList);
        Debug.Log("spavn id" + spavnId);
    }


    /// <summary>
    /// Starts at a random id from 0 to 6 and moves to the next id, wrapping from 6 to 0, if it
    /// matches the player's car id. Example: player id 3 and a roll of 3 gives 4.
    /// </summary>
    int ChoiseEnemiCar()
    {
        int randolNumber = UnityEngine.Random.Range(0, 7);
        
        bool isChoised = false;
        for (int i = 0; i < 7; i++){
            if (!isChoised)
            {
                if (HaveThisCar(randolNumber))
                {
                    randolNumber++;
                    if (randolNumber >= 7)
                    {
                        randolNumber = 0;
                    }
                }
                else
                {
                    isChoised = true;
                }
            }
        }


        return randolNumber;
    }

    /// <summary>
    /// Checks the first seven recorded ids.
    /// </summary>
    bool HaveThisCar(int id)
    {
        bool ans = false;

        for (int i = 0; i < 7; i++)
        {
            if (idOfChoisenCars[i] == id)
            {
                ans = true;
            }
        }
        return ans;
    }

}
