// Stand-in for UnityEngine.Tilemaps: tiles are not drawn; the tilemap keeps its colour and its renderer
// its enabled state.
namespace UnityEngine.Tilemaps
{
    public class Tilemap : Behaviour
    {
        public Color color = Color.white;
    }

    public class TilemapRenderer : Renderer
    {
    }
}
