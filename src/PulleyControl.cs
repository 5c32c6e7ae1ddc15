/*
 * Keeps the rope length constant. The rope is measured from _points[0] to _points[1] plus from
 * _points[3] to _targetB. Each frame, _targetB's y absorbs the difference from the length measured
 * at Start, where _points[4] stood in for the target. Upward correction stops at _limit, and z is
 * forced to 0.
 */
using UnityEngine;

public class PulleyControl : MonoBehaviour
{
	public Transform[] _points;
	public GameObject _targetA;
	public GameObject _targetB;
	
	private LineRenderer _line;
	private float lengthA;
	private float lengthB;
	private float totalLength;
	private float realLength;
	
	private Vector3 _targetPosition;
	
	private float _lineWidth=0.3f;
	public float _limit=9.0f;
	void Start ()
	{
		_line=GetComponent<LineRenderer>();
		_line.SetVertexCount(_points.Length);
		_line.SetWidth(_lineWidth,_lineWidth);
		
		for(int a=0 ; a<_points.Length; a++)
		{
			_line.SetPosition(a,_points[a].position);
		}
		
		lengthA=Vector3.Distance(_points[0].position,_points[1].position);
		lengthB=Vector3.Distance(_points[3].position,_points[4].position);
		
		totalLength=lengthA+lengthB;
		_targetPosition=_targetB.transform.position;
	}
	
	void Update()
	{
		realLength=Vector3.Distance(_points[0].position,_points[1].position)+
			Vector3.Distance(_points[3].position,_targetB.transform.position);

		// With a start total of 20, a current length of 22 moves the target up 2, and 18 moves it
		// down 2. A target already above _limit snaps to _limit.
		if(realLength>=totalLength)
		{
			if(_targetB.transform.position.y<=_limit)
				_targetPosition=new Vector3(_targetB.transform.position.x,_targetB.transform.position.y+(realLength-totalLength),0.0f);
			else
				_targetPosition=new Vector3(_targetB.transform.position.x,_limit,0.0f);
		}
		else
		{
			_targetPosition=new Vector3(_targetB.transform.position.x,_targetB.transform.position.y-(totalLength-realLength),0.0f);
		}
		
		_targetB.transform.position=_targetPosition;
		
		// Only vertices 0 and 4 are refreshed, so the drawn end follows _points[4], not _targetB,
		// and _points needs five entries.
		_line.SetPosition(0,_points[0].position);
		_line.SetPosition(4,_points[4].position);
	}
}
