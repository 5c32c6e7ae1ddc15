/*
 * Draws a rope through _points with a LineRenderer and moves two targets down a series of
 * waypoints. Start sizes the line to _points and places every vertex. Update refreshes only
 * vertices 0, 1 and 3, so vertex 2 and any vertex past 3 stay where Start put them. Each
 * MoveObject(0) call tweens both targets over one second to the next waypoint index. Once cnt
 * reaches 4, further calls do nothing, and any other idx is ignored.
 */
using UnityEngine;

public class PulleyAnotherControl : MonoBehaviour
{
	public Transform[] _points;
	public Transform[] movePosition1;
	public Transform[] movePosition2;
	public GameObject _target1;
	public GameObject _target2;
	
	private LineRenderer _line;
	private Vector3 _targetPosition;
	private float _lineWidth=0.3f;
	int cnt=0;
	
	void Start ()
	{
		_line=GetComponent<LineRenderer>();
		// _points needs at least four entries, since Update writes vertex 3.
		_line.SetVertexCount(_points.Length);
		_line.SetWidth(_lineWidth,_lineWidth);
		
		for(int a=0 ; a<_points.Length; a++)
		{
			_line.SetPosition(a,_points[a].position);
		}
	}
	
	void Update()
	{
		_line.SetPosition(0,_points[0].position);
		_line.SetPosition(1,_points[1].position);
		_line.SetPosition(3,_points[3].position);
	}
	
	public void MoveObject(int idx)
	{
		if(idx==0)//하강시
		{
			if(cnt==0)
			{
				// Both waypoint arrays need at least five entries. Indices 1 to 4 are used, and
				// index 0 is never a destination.
				iTween.MoveTo(_target2,iTween.Hash("position",movePosition2[1],"time",1.0f));
				iTween.MoveTo(_target1,iTween.Hash("position",movePosition1[1],"time",1.0f));
				cnt++;
			}	
			else if(cnt==1)
			{
				iTween.MoveTo(_target2,iTween.Hash("position",movePosition2[2],"time",1.0f));
				iTween.MoveTo(_target1,iTween.Hash("position",movePosition1[2],"time",1.0f));
				cnt++;
			}
			else if(cnt==2)
			{
				iTween.MoveTo(_target2,iTween.Hash("position",movePosition2[3],"time",1.0f));
				iTween.MoveTo(_target1,iTween.Hash("position",movePosition1[3],"time",1.0f));
				cnt++;
			}	
			else if(cnt==3)
			{
				iTween.MoveTo(_target2,iTween.Hash("position",movePosition2[4],"time",1.0f));
				iTween.MoveTo(_target1,iTween.Hash("position",movePosition1[4],"time",1.0f));
				cnt++;
			}
			else if(cnt==4)//여기서 다음 잗.
			{
			}
		}
	}
}
