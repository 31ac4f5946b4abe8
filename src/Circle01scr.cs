/*
 * Moves a circle of random colour along +x at speed 2. FixedUpdate resets the velocity to (2, 0)
 * whenever its x part goes above 2. Hovering the pointer over the circle spawns boom, triggers
 * partScr action 2 and destroys it, while a touch from the player, by collision or trigger,
 * triggers action 0.
 */
using UnityEngine;
public class Circle01scr : MonoBehaviour {
    Rigidbody2D rb;
    float spd = 2;
    public GameObject boom;
    // Use this for initialization
    void Awake () {
        rb = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        rb.velocity = new Vector2(spd, 0);
        GetComponent<SpriteRenderer>().color = new Color(Random.value, Random.value, Random.value);
    }
    private void FixedUpdate()
    {
        if (rb.velocity.x > spd) rb.velocity = new Vector2(spd, 0);
    }

    public void OnMouseEnter()
    {
        Instantiate(boom, transform.position, Quaternion.identity);
        partScr.instance.doThis(2);
        Destroy(gameObject);
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player") partScr.instance.doThis(0);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player") partScr.instance.doThis(0);
    }
}
