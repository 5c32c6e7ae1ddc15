/*
 * Draws a LineRenderer through the _points transforms, one vertex per point, and refreshes every
 * vertex each frame while canDraw is true.
 */
using UnityEngine;

public class RopeControl : MonoBehaviour {

	private LineRenderer _line;
	public Transform[] _points;
	private int _length;
	private float _lineWidth = .3f;
	public bool canDraw = true;
	
	void Start(){
		_line = this.GetComponent<LineRenderer>();
		_length = _points.Length;
		_line.SetVertexCount(_length);
		_line.SetWidth(_lineWidth, _lineWidth);
		
		for(int i=0;i<_length;i++){
			_line.SetPosition(i, _points[i].position);
		}
	}
	
	void Update(){
		if(canDraw){
			for(int i=0;i<_length;i++){
				_line.SetPosition(i, _points[i].position);
			}
		}
	}
}
