/*
 * Damageable target that counts hits, flashes and shakes as it weakens, and breaks apart with a
 * score award when hits reach maxHit. Main gathers the child renderers, the "score" and "scoreF"
 * text meshes and optCar's rest position, so it must run before any hit. OnTriggerEnter routes
 * puck and laser contacts to HitIt, which drives ChangeColor and ShakeIt through the shared hit
 * counter. OnTriggerExit passes control to an attached carShooter when a layer 9 object leaves.
 */
using UnityEngine;

using System;

[Serializable]
public class CarDestroy : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject makeHit;

    public UnityEngine.Color prevColor;

    public UnityEngine.Renderer thisRenderer;

    public UnityEngine.Component[] children;

    public UnityEngine.Transform optCar;

    public UnityEngine.Vector3 shaky;

    public UnityEngine.GameObject points;

    public UnityEngine.TextMesh score;

    public UnityEngine.TextMesh scoreF;

    public int carValue;

    public int hit;

    public int maxHit;

    public UnityEngine.GameObject enemy;

    /// <summary>
    /// Upper bound of the enemy spawn roll. With the default of 3, Random.Range(0, 3) returns 1 one
    /// time in three.
    /// </summary>
    public int enemyFreq;

    public bool enemyBool;

    public bool done;

    public bool notCar;

    public carShooter myShooter;

    public CarDestroy()
    {
        this.enemyFreq = 3;
    }

    public virtual void OnTriggerExit(UnityEngine.Collider collision)
    {
        if (myShooter != null)
        {
            if (collision.gameObject.layer == 9)
            {
                // An aa shooter is detached; any other shooter starts Fire as a coroutine on
                // itself.
                if (myShooter.aa)
                {
                    this.myShooter = null;
                }
                else
                {
                    myShooter.StartCoroutine_Auto(myShooter.Fire());
                }
            }
        }
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider collision)
    {
        if (!notCar)
        {
            string hitTag = collision.gameObject.tag;
            string hitName = collision.gameObject.name;
            // && binds tighter than ||, so a "puck" tag always counts, while "superLaser" counts
            // only when enemyBool is false.
            if (hitTag == "puck" || hitName == "superLaser" && !enemyBool)
            {
                UnityEngine.Object.Instantiate(this.makeHit, collision.transform.position, UnityEngine.Quaternion.identity);
                if (hitName == "superLaser")
                {
                    // A laser hit sets hit to maxHit, so HitIt skips the increment and flash and
                    // goes straight to breaking.
                    hit = maxHit;
                }
                HitIt();
            }
        }
    }

    public virtual void HitIt()
    {
        // Each ChangeColor copies thisRenderer and prevColor into locals before its first yield,
        // and StartCoroutine runs up to that yield at once. So every child keeps its own renderer
        // and colour despite the shared fields.
        if (hit < maxHit)
        {
            this.hit++;
            for (int i = 0; i < children.Length; ++i)
            {
                if (children[i] != null)
                {
                    thisRenderer = (UnityEngine.Renderer) children[i];
                    prevColor = ((UnityEngine.Renderer) children[i]).material.color;
                    StartCoroutine_Auto(ChangeColor());
                }
            }
        }
        // Shaking starts above two thirds of maxHit. For example, with maxHit 6 the limit is
        // 3.999996, so hits 4 and 5 each start a ShakeIt.
        if (hit > maxHit * 0.666666f)
        {
            StartCoroutine_Auto(ShakeIt());
        }
        if (hit >= maxHit)
        {
            for (int j = 0; j < children.Length; ++j)
            {
                if (children[j] != null)
                {
                    // Each child with a justBreak is detached and told to break. The body stops
                    // translating, moves 1 unit along z and turns by a random whole-degree yaw
                    // from -15 to 14.
                    justBreak breaker = (justBreak) ((UnityEngine.Renderer) children[j]).gameObject.GetComponent(typeof(justBreak));
                    if (breaker != null)
                    {
                        ((transformTranslate) gameObject.GetComponent(typeof(transformTranslate))).on = false;
                        float newZ = gameObject.transform.position.z + 1;
                        UnityEngine.Vector3 position = gameObject.transform.position;
                        position.z = newZ;
                        gameObject.transform.position = position;
                        float newY = gameObject.transform.eulerAngles.y + UnityEngine.Random.Range(-15, 15);
                        UnityEngine.Vector3 angles = gameObject.transform.eulerAngles;
                        angles.y = newY;
                        gameObject.transform.eulerAngles = angles;
                        breaker.StartCoroutine_Auto(breaker.Break());
                        ((UnityEngine.Renderer) children[j]).gameObject.transform.parent = null;
                    }
                }
                // This block and the Destroy sit inside the per-child loop, so done limits the
                // points, the possible enemy and the score update to one run. With no children,
                // neither runs.
                if (!done)
                {
                    this.done = true;
                    UnityEngine.Object.Instantiate(points, new UnityEngine.Vector3(transform.position.x, points.transform.position.y + 1, transform.position.z), UnityEngine.Quaternion.identity);
                    int rand = UnityEngine.Random.Range(0, enemyFreq);
                    if (rand == 1)
                    {
                        UnityEngine.Object.Instantiate(this.enemy, new UnityEngine.Vector3(transform.position.x, this.enemy.transform.position.y + 1, transform.position.z), this.enemy.transform.rotation);
                    }
                    // The score text must parse as an integer; the new total is written to both
                    // score and scoreF.
                    int amount = System.Int32.Parse(score.text);
                    amount += carValue;
                    score.text = Convert.ToString(amount);
                    scoreF.text = Convert.ToString(amount);
                }
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }

    public virtual System.Collections.IEnumerator ChangeColor()
    {
        UnityEngine.Color tempColor = prevColor;
        UnityEngine.Renderer tempRenderer = thisRenderer;
        if (tempRenderer != null)
        {
            tempRenderer.material.color = new UnityEngine.Color(1.0f, 0, 0, 1.0f);
        }
        // The red flash reverts after 0.2 s only while hit is below two thirds of maxHit; after
        // that the renderer stays red.
        if (hit < maxHit * 0.666666f)
        {
            yield return new UnityEngine.WaitForSeconds(0.2f);
            if (tempRenderer != null)
            {
                tempRenderer.material.color = tempColor;
            }
        }
    }

    public virtual System.Collections.IEnumerator ShakeIt()
    {
        if (optCar != null)
        {
            // Pushes optCar 0.08 to 0.24 units along z, then returns it to its rest position
            // shaky, at random 0.06 to 0.1 s intervals until hit reaches maxHit.
            while (hit < maxHit)
            {
                optCar.localPosition = new UnityEngine.Vector3(optCar.localPosition.x, optCar.localPosition.y, optCar.localPosition.z + UnityEngine.Random.Range(0.08f, 0.24f));
                yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.06f, 0.1f));
                optCar.localPosition = this.shaky;
            }
        }
    }

    public virtual void Main()
    {
        // GetComponentsInChildren includes this object's own Renderer. Both score objects must
        // exist and be active, or Find returns null.
        children = GetComponentsInChildren(typeof(UnityEngine.Renderer));
        score = (UnityEngine.TextMesh) UnityEngine.GameObject.Find("score").GetComponent(typeof(UnityEngine.TextMesh));
        scoreF = (UnityEngine.TextMesh) UnityEngine.GameObject.Find("scoreF").GetComponent(typeof(UnityEngine.TextMesh));
        if (optCar != null)
        {
            this.shaky = optCar.localPosition;
        }
    }
}
