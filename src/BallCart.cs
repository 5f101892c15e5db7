/*
 * Holds the balls for a round: InitWithBalls activates n of them, with balls[4] always taking the
 * last slot, and GetBall then hands them out front first while count tracks how many remain.
 * realBalls keeps the inspector list from Start, since InitWithBalls and GetBall rewrite balls.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallCart :
	MonoBehaviour
{
	
	public List<Ball> balls;
	List<Ball> realBalls;
	
	void Start(){
		
		realBalls = new List<Ball>();
		realBalls.Clear();
		realBalls.AddRange(balls);
		
	}

    public List<Ball> GetRealBalls()
    {
        return realBalls;
    }

    int count = 0;

    /// <summary>
    /// Expects at least five entries. For n = 3, balls 0 and 1 get the game material, and slot 2
    /// now holds balls[4], which also stays at index 4.
    /// </summary>
    public void InitWithBalls(int n)
    {
        count = n;
        if (n == 1)
        {
			// quedan la bola naranja.
			balls[0] = balls[4];
            balls[0].gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < n - 1; ++i)
            {
                balls[i].gameObject.SetActive(true);
                balls[i].mat1 = Game.Instance.matBall;
                balls[i].renderer.material = balls[i].mat1;
            }

            balls[4].gameObject.SetActive(true);
            balls[n - 1] = balls[4];

        }
    }

    public void RemoveBalls()
    {
        for (int i = 0; i < balls.Count; ++i)
        {
            balls[i].gameObject.SetActive(false);
        }

        count = 0;
    }

    public bool isEmpty()
    {
        return count == 0;
    }

    public Ball GetBall()
    {
        Ball b = null;

        if (count == 0)
        {
            return null;
        }

        for (int i = 0; i < balls.Count; i++)
        {
            b = balls[i];
            break;
        }

        balls.Remove(b);

        count--;

        return b;
    }
}
