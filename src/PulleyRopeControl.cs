/*
 * Holds the rope at the length measured at Start, taken as the sum of the length1 pair distance
 * and the length2 pair distance. Each frame, _targetB's y absorbs the difference between the
 * current sum and the starting sum, and z is forced to 0. The LineRenderer draws _points.
 */
using UnityEngine;

public class PulleyRopeControl : MonoBehaviour
{
	public Transform[] _points;
	public Transform[] length1;
	public Transform[] length2;
	public Transform _targetA;
	public Transform _targetB;
	
	private Vector3 _targetPosition;
	
	private LineRenderer _line;
	private float lengthA;
	private float lengthB;
	private float totalLength;
	private float realLength;
	
	private float _lineWidth=0.3f;
	public float _limit=13.5f;
	void Start ()
	{
		_line=GetComponent<LineRenderer>();
		_line.SetVertexCount(_points.Length);
		_line.SetWidth(_lineWidth,_lineWidth);
		
		_line.SetPosition(0,_points[0].position);
		// Vertices 1 to 3 keep these offset positions for good, since Update rewrites only
		// vertices 0 and 4, and those without offsets.
		_line.SetPosition(1,_points[1].position+new Vector3(-1.0f,1.0f,0.0f));
		_line.SetPosition(2,_points[2].position+new Vector3(0.0f,1.37f,0.0f));
		_line.SetPosition(3,_points[3].position+new Vector3(1.0f,1.0f,0.0f));
		_line.SetPosition(4,_points[4].position+new Vector3(1.0f,1.0f,0.0f));
		
		lengthA=Vector3.Distance(length1[0].position,length1[1].position);
		lengthB=Vector3.Distance(length2[0].position,length2[1].position);
		
		totalLength=lengthA+lengthB;
	}
	
	void Update()
	{
		_line.SetPosition(0,_points[0].position); 
		_line.SetPosition(4,_points[4].position);
		
		realLength=Vector3.Distance(length1[0].position,length1[1].position)+
			Vector3.Distance(length2[0].position,length2[1].position);//현재 길이힘합	
		
		// With a start sum of 20 and _targetB at y 10, a current sum of 21.5 moves it to y 11.5,
		// and 19 moves it to y 9. When the target is too long and already above _limit, 13.5 by
		// default, y snaps to _limit.
		if(realLength>=totalLength)
		{
			if(_targetB.position.y<=_limit)	
				_targetPosition=new Vector3(_targetB.position.x,_targetB.position.y+(realLength-totalLength),0.0f);
			else
				_targetPosition=new Vector3(_targetB.position.x,_limit,0.0f);
		}
		else
		{
			_targetPosition=new Vector3(_targetB.position.x,_targetB.position.y-(totalLength-realLength),0.0f);
		}
		_targetB.position=_targetPosition;
	}
}
