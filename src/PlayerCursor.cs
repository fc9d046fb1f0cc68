using UnityEngine;

/// <summary>
/// this class controls the player's cursor, which follows the mouse and clicks clickable objects.
/// </summary>
public class PlayerCursor : MonoBehaviour
{
    [SerializeField] private LayerMask clickableLayer;

    private void Update()
    {
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // A zero-direction ray only checks the point under the cursor.
            RaycastHit2D rayCastHit = Physics2D.Raycast(transform.position, Vector2.zero, 100, clickableLayer);

            if(rayCastHit.collider != null)
            {
                rayCastHit.collider.GetComponent<IClickable>().OnLevelButtonClicked();
            }
        }
    }
}
