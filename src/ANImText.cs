/*
 * Animates a sprite sheet on this object's material. Each frame it picks a cell from the elapsed
 * time, then sets the main texture's scale to one cell and its offset to that cell's corner. The
 * cell grid is counted from column colNumber and row rowNumber.
 */
using UnityEngine;

[System.Serializable]
public class ANImText : MonoBehaviour {
	
	public int colCount = 4;
	public int rowCount = 4;
	public int rowNumber = 0; /*Zero Indexed*/
	public int colNumber = 0; /*Zero Indexed*/
	public int totalCells = 4;
	public int fps = 10;
	public Vector2 offset;
	
	public ANImText (){}

	public virtual void  Update (){
			SetSpriteAnimation (colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	public virtual void  SetSpriteAnimation ( int colCount  ,   int rowCount  ,   int rowNumber  ,   int colNumber  ,   int totalCells  ,   int fps  ){		
		// The frame number comes from Time.time, not from a per-object counter, so all objects
		// with the same fps and totalCells show the same frame. The modulo wraps the number so
		// that it cycles through totalCells cells.
		int index = (int) (Time.time * fps);		
		index = index % totalCells;		
		
		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		
		int uIndex = index % colCount;
		int vIndex = index / colCount;
		
		// Rows are counted down from the top, because texture V starts at the bottom. For example,
		// on a 4 by 4 grid at row 0 and column 0, index 5 gives uIndex 1 and vIndex 1, so the
		// offset is (0.25, 0.75 - 0.25) = (0.25, 0.5).
		offset = new Vector2 ((uIndex+colNumber) * size.x, (1.0f - size.y) - (vIndex + rowNumber) * size.y); 
		
		renderer.material.SetTextureOffset ("_MainTex", offset); 
		renderer.material.SetTextureScale  ("_MainTex", size); 
	}

	public virtual void  Main (){}
}
