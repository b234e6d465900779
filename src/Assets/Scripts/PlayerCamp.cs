using UnityEngine;

public class PlayerCamp : MonoBehaviour
{
    public Camera mainCamera;
    public float vitesseDeplacement = 5f;

    private Vector3 positionCible;
    private bool deplacementEnCours = false;
    [System.NonSerialized] public bool inUI = false; // si le joueur est dans l'une des interfaces utilisateur du camp
    [System.NonSerialized] public bool inRoom = false; // si le joueur est dans l'une des salles du camp



    /// <summary>
    /// Inside a UI the player neither moves nor drives the camera. Inside a room the camera stays
    /// where the warp placed it.
    /// </summary>
    void Update()
    {    
        // Si le joueur n'est pas dans l'une des interfaces utilisateur
        if (!inUI)
        {
            Move();
            // Si le joueur n'est pas dans l'une des salles
            if (!inRoom)
            {
                CameraFollow();
            }
        }
    }

    void CameraFollow() // caméra qui suit le joueur dans le camp
    {
        // Keeps the camera's own z so it stays in front of the 2D scene.
        Vector3 positionCamera = new Vector3(transform.position.x, transform.position.y, mainCamera.transform.position.z);

        // Limite les bornes de la caméra pour ne pas aller au delà du camp 
        if (transform.position.x > 10.5f)
        {
            // Clamps the camera to the camp edges. A player at x = 14 leaves the camera at x =
            // 10.5.
            positionCamera.x = 10.5f;
        }
        else if (transform.position.x < -10.5f)
        {
            positionCamera.x = -10.5f;
        }
        if (transform.position.y > 6.5f)
        {
            positionCamera.y = 6.5f;
        }
        if (transform.position.y < -6.5f)
        {
            positionCamera.y = -6.5f;
        }

        mainCamera.transform.position = positionCamera;
    }

    void Move()
    {
        // Si le joueur clique il se déplace en ligne droite vers l'endroit du clique, c'est le déplacement par pointe et clique
        if (Input.GetMouseButtonDown(0))
        {
            // ScreenToWorldPoint returns the camera's depth. z is replaced with the player's so
            // that direction and distance stay in the 2D plane.
            positionCible = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            positionCible.z = transform.position.z;

            deplacementEnCours = true;
        }

        if (deplacementEnCours)
        {
            Vector3 direction = (positionCible - transform.position).normalized;

            float distanceThisFrame = vitesseDeplacement * Time.deltaTime;

            // Snaps onto the target when one frame's step would reach it, so the player never
            // overshoots and jitters around the click point.
            if (Vector3.Distance(transform.position, positionCible) <= distanceThisFrame)
            {
                transform.position = positionCible;
                deplacementEnCours = false;
            }
            else
            {
                transform.position += direction * distanceThisFrame;
            }
        }
    }

    /// <summary>
    /// Any collision stops the walk, including the ones that open a UI or trigger a warp.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) // permet d'arrêter de se déplacer lorsque l'on rencontre un mur
    {
        deplacementEnCours = false;
    }
}
