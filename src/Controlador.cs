/*
 * Pushes a Rigidbody with the horizontal and vertical input axes each physics step, gives it one
 * upward velocity change per contact while Left Control is held, and hides touched triggers tagged
 * Punto.
 */
using UnityEngine;

public class Controlador : MonoBehaviour
{
    public float fSpeed;
    private Rigidbody rb;
    private float moveU;
    /// <summary>
    /// Static, so every instance shares one count.
    /// </summary>
    public static int nSaltos;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 ForceV = new Vector3(0, 5, 0);
        if (Input.GetKey(KeyCode.LeftControl))
        {
            nSaltos = nSaltos + 1;
            // Only the first held frame after a reset jumps. Later frames keep raising the count
            // until OnCollisionStay zeroes it.
            if (nSaltos == 1)
            {
                rb.AddForce(ForceV, ForceMode.VelocityChange);
            }
        }
    }

    void OnCollisionStay()
    {
        // Any ongoing contact, not only ground, re-enables jumping.
        nSaltos = 0;
    }
    void FixedUpdate()
    {
        float moveH = Input.GetAxis("Horizontal");
        float moveV = Input.GetAxis("Vertical");

        Vector3 Mover = new Vector3(moveH, 0.0f, moveV);
        rb.AddForce(Mover * fSpeed);
    }
    void OnTriggerEnter(Collider punto)
    {
        if (punto.gameObject.CompareTag("Punto"))
        {
            punto.gameObject.SetActive(false);
        }
    }

}
