/*
 * Paints strokes into the nail's drawable sprite texture while the game is in the Draw state. A
 * press records the start point, and a drag, sampled on every third event, moves it. Each sample
 * maps the screen position to texture pixels, stamps a disc at the new point and fills a band back
 * to the previous point, then uploads the texture. At Start, ReplaceTexture restores the texture
 * from OrigTexture.
 */
using UnityEngine;
using System.Linq;

public class Drawing : MonoBehaviour
{
    public Texture2D OrigTexture; 
    private Vector3 _curPosition = new Vector3(0,0,0);
    private SpriteRenderer _destRenderer;
    private Texture2D _painted;
    public Color Color;
    private Game _game;

    public float delta = 40f;
    public float radius = 80f;
    private float prevx;
    private float prevy;
    private Color[][] brush;

    void Awake() {
		_destRenderer =  transform.FindChild("Drawable").GetComponent< SpriteRenderer>() ; 
		_game = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Game>();
    }

    void Start()
    {
        ReplaceTexture();
   }
 
    private int _timeCounter;
    private int _counter;

    void OnMouseUp() {
		if (_game.State == GameState.Draw) { 
			_afterDown = false;
		}
    }

	private bool _afterDown;
    void OnMouseDown()
    {
		if (_game.State == GameState.Draw) {
			Vector3 mousepos = Input.mousePosition;
			float w = mousepos.x / Screen.width; //mouse coordinates in normalized coordinate system
			float h = mousepos.y / Screen.height;
			// Screen fraction times texture size gives the pixel: mouse x 540 on a 1080-wide
			// screen with a 512-wide texture lands at x 256.
			_curPosition.x = w * _destRenderer.sprite.texture.width; 
			_curPosition.y = h * _destRenderer.sprite.texture.height; 
			prevx = _curPosition.x;
			prevy = _curPosition.y;
			// _afterDown gates OnMouseDrag, so only drags that began with a press in the Draw
			// state paint.
			_afterDown = true;
			Draw ();
		}
    }
    
    void OnMouseDrag()
    {
		if (_game.State == GameState.Draw && _afterDown) { 
			_timeCounter++;
			// Because the counter is reset to 0 after each draw, only every third drag event
			// paints.
			if (_timeCounter > 2) {
				_timeCounter =0;
				Vector3 mousepos = Input.mousePosition;
				float w = mousepos.x / Screen.width; //mouse coordinates in normalized coordinate system
				float h = mousepos.y / Screen.height;
				// The old point is saved before the update so that DrawBrush can span the segment
				// from the old position to the new one.
				prevx = _curPosition.x;
				prevy = _curPosition.y;
				_curPosition.x = w * _destRenderer.sprite.texture.width; 
				_curPosition.y = h * _destRenderer.sprite.texture.height; 
				Draw ();
			}
		}
    }

    void Draw(bool eraser = false) {
        DrawBrush((int)_curPosition.x, (int)_curPosition.y, false);

        _destRenderer.sprite.texture.Apply();
    }

	public static void copy(Texture2D src, Texture2D dst)
	{
		dst.SetPixels( src.GetPixels());
		dst.Apply();
	}

	public static void clear(Texture2D dst)
	{
		Color col = new Color(0, 0, 0,0);
		for (int i=0; i< dst.width; i++)
		{
			for (int j=0; j< dst.height; j++)
			{
				dst.SetPixel(i, j, col);
			}
		}
		dst.Apply();
	}
	 
    private void DrawBrush(int x, int y, bool erase) {
		// Radius is reset to 40 on every call, overriding any value set on the component.
		radius = 40f;
        float dx = (_curPosition.x - prevx);
        float dy = (_curPosition.y - prevy);
		float hypot = Mathf.Sqrt(Mathf.Pow(dx, 2) + Mathf.Pow(dy, 2));

		// (-d1, d2) is perpendicular to the stroke with length radius/2, so p1 to p4 form a band
		// one radius wide around the segment; for dx 10 and dy 0 that gives d1 0 and d2 20, with
		// corners 20 above and below each end.
		float d1 = (radius * dy / hypot / 2); 
		float d2 = (radius * dx / hypot / 2); 

		Coordinates p1 = new Coordinates ();
		p1.X = prevx - d1;
		p1.Y = prevy + d2;
		Coordinates p2 = new Coordinates ();
		p2.X = prevx + d1;
		p2.Y = prevy - d2;
		Coordinates p3 = new Coordinates ();
		p3.X = _curPosition.x + d1;
		p3.Y = _curPosition.y - d2;
		Coordinates p4 = new Coordinates ();
		p4.X = _curPosition.x - d1;
		p4.Y = _curPosition.y + d2;

		var list = new[] { p1, p2, p3, p4 };
		var minX = list.OrderBy(q => q.X).First();
		var maxX = list.OrderBy(q => q.X).Last();
		var maxY = list.OrderBy(q => q.Y).Last();
		var minY = list.OrderBy(q => q.Y).First();

        for (int i = 0; i < radius; i++) {
            for (int j = 0; j < radius; j++) {
                int pixel_x = (int)(x - radius * 0.5 + i);
                int pixel_y = (int)(y - radius * 0.5 + j);

                if (pixel_x >= 0 && pixel_x < _destRenderer.sprite.texture.width && pixel_y >= 0 && pixel_y < _destRenderer.sprite.texture.height
					&& ((Mathf.Pow(i,2)+ Mathf.Pow(j,2)-2*(radius/2)*i-2*(radius/2)*j+ Mathf.Pow(radius/2,2))<0)) {
						Color c = Color;
						c.a=1; //uneraseable
					_destRenderer.sprite.texture.SetPixel(pixel_x, pixel_y, c);

                }
            }
        }

		// This is a column-by-column fill of the band: the top edge runs from minX to maxY to maxX
		// and the bottom edge from minX to minY to maxX, each interpolated linearly, and every
		// pixel between them is set.
		for (int i=(int)(minX.X); i<(int)(maxX.X); i++) {
			float upperY=0;
			float lowerY=0;
			if (i < maxY.X) {
				upperY = (i - minX.X) * (maxY.Y - minX.Y) / (maxY.X - minX.X) + minX.Y;
			} else {
				upperY = (i - maxY.X) * (maxX.Y - maxY.Y) / (maxX.X - maxY.X) + maxY.Y; 
			}
			if (i < minY.X) {
				lowerY = (i - minX.X) * (minY.Y - minX.Y) / (minY.X - minX.X) + minX.Y; 
			} else {
				lowerY = (i - minY.X) * (maxX.Y - minY.Y) / (maxX.X - minY.X) + minY.Y; 
			}
			for (int j = (int)lowerY; j <= (int)upperY; j++) {
				Color c = Color;
				c.a=1; //uneraseable
				_destRenderer.sprite.texture.SetPixel (i, j, c);
			}
		}
    }

    public void ReplaceTexture()
    {
        Texture2D tex = _destRenderer.sprite.texture;
				tex.SetPixels32( OrigTexture.GetPixels32() );
				tex.Apply();
    
     }
}
