/*
 * Animates an NGUI centre-on-child row so the centred child sits at full scale at y 0 and its
 * neighbours shrink to 0.8 and rise to y 80. initUse sets this layout once, on the first Update.
 * After that, and only while the drag flag is on (set by DragIn, cleared by DragOut), the centred
 * child and one neighbour are blended by how far the centred child's world x has moved from
 * Center. All farther children are held at 0.8 and y 80.
 */
using UnityEngine;

public class CheckNotCenter : MonoBehaviour {

	public UICenterOnChild CheckGrid;
	
	private float Center;
	
	private float Left;
	
	private float Right;
	
	/// <summary>
	/// Name of the child last seen centred. When centeredObject's name differs, the neighbours are
	/// reset and Centeri is refreshed. It starts null, so the first check always matches.
	/// </summary>
	private string CenterName;
	
	/// <summary>
	/// Child index of the centred object, used to reach its neighbours and to bound the reset
	/// loops.
	/// </summary>
	private int Centeri;
	private int Lefti;
	private int Righti;
	
	private float dif;
	
	/// <summary>
	/// Stays false until the first Update has run initUse.
	/// </summary>
	private bool init = false;
	
	private bool OnDrag;
	
	public void DragIn()
	{
		OnDrag = true;
	}
	
	public void DragOut()
	{
		OnDrag = false;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Reads CheckGrid.centeredObject at once, so centring must already have picked a child by the
	/// first Update.
	/// </summary>
	void initUse()
	{
		Center = 0;
		
		CheckGrid.centeredObject.transform.localScale = new Vector3(1, 1, 0);
		CheckGrid.centeredObject.transform.localPosition = new Vector3(CheckGrid.centeredObject.transform.localPosition.x, 0, CheckGrid.centeredObject.transform.localPosition.z);
		
		for (int i = 0; i < CheckGrid.transform.childCount; i++)
		{
			
			if (CenterName != CheckGrid.centeredObject.name && CheckGrid.transform.GetChild(i).name == CheckGrid.centeredObject.name)
			{
				
				if (i > 0)
				{
				
					CheckGrid.transform.GetChild(i-1).localScale = new Vector3(0.8f, 0.8f, 0);
					CheckGrid.transform.GetChild(i-1).localPosition = new Vector3(CheckGrid.transform.GetChild(i-1).localPosition.x, 80,
					CheckGrid.transform.GetChild(i-1).localPosition.z);
				
					// World x is rounded to two decimals, e.g. 1.236 becomes 1.24.
					Left = Mathf.Round(CheckGrid.transform.GetChild(i-1).position.x*100)/100;
				
				}
			
				if (i+1 < CheckGrid.transform.childCount)
				{
					
					CheckGrid.transform.GetChild(i+1).localScale = new Vector3(0.8f, 0.8f, 0);
				
					Right = Mathf.Round(CheckGrid.transform.GetChild(i+1).position.x*100)/100;
				
					CheckGrid.transform.GetChild(i+1).localPosition = new Vector3(CheckGrid.transform.GetChild(i+1).localPosition.x, 80,
					CheckGrid.transform.GetChild(i+1).localPosition.z);
				
				}
			
				CenterName = CheckGrid.centeredObject.name;
				Centeri = i;
			
			}
		
		}
		
		init = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if (!init)
		{
			initUse();
		}
		
		if (OnDrag)
		{
			for (int i = 0; i < CheckGrid.transform.childCount; i++)
			{
			
				if (CenterName != CheckGrid.centeredObject.name && CheckGrid.transform.GetChild(i).name == CheckGrid.centeredObject.name)
				{
				
					if (i > 0)
					{
						CheckGrid.transform.GetChild(i-1).localScale = new Vector3(0.8f, 0.8f, 0);
						CheckGrid.transform.GetChild(i-1).localPosition = new Vector3(CheckGrid.transform.GetChild(i-1).localPosition.x, 80,
						CheckGrid.transform.GetChild(i-1).localPosition.z);
					}
				
					if (i+1 < CheckGrid.transform.childCount)
					{
						CheckGrid.transform.GetChild(i+1).localScale = new Vector3(0.8f, 0.8f, 0);
						CheckGrid.transform.GetChild(i+1).localPosition = new Vector3(CheckGrid.transform.GetChild(i+1).localPosition.x, 80,
						CheckGrid.transform.GetChild(i+1).localPosition.z);
					}
				
					CenterName = CheckGrid.centeredObject.name;
					Centeri = i;
				
				}
			
				// Sits inside the child loop and compares the centred child's rounded world x with
				// Center to tell which way it is being dragged.
				if (Mathf.Round(CheckGrid.centeredObject.transform.position.x*100)/100 > Center)
				{
					// Dragged right: the left neighbour grows as the centre shrinks. For example,
					// x 0.12 gives dif 0.12, centre scale 0.88 and y 24, and neighbour scale 0.92
					// and y 56. From dif 0.3 on nothing is written, so the last values stay.
					dif = Mathf.Round(CheckGrid.centeredObject.transform.position.x*100)/100 - Center;
				
					if (dif < 0.3)
					{
						CheckGrid.centeredObject.transform.localScale = new Vector3(1-dif, 1-dif, 0);
					
						// Heights only change while the centre is at or below y 80.
						if (CheckGrid.centeredObject.transform.localPosition.y <= 80)
						{
							CheckGrid.centeredObject.transform.localPosition = new Vector3(CheckGrid.centeredObject.transform.localPosition.x, dif*200,
							CheckGrid.centeredObject.transform.localPosition.z);
						
							if (Centeri-1 >= 0)
							{
								CheckGrid.transform.GetChild(Centeri-1).localPosition = new Vector3(CheckGrid.transform.GetChild(Centeri-1).localPosition.x,
								80-dif*200, CheckGrid.transform.GetChild(Centeri-1).localPosition.z);
							}
						}
					
						if (Centeri-1 >= 0)
						{
							CheckGrid.transform.GetChild(Centeri-1).localScale = new Vector3(0.8f+dif, 0.8f+dif, 0);
						}
					}
				}
				else
				{
					// Dragged left or not moved: mirrors the branch above using the right
					// neighbour. An x equal to Center gives dif 0, which restores scale 1 and y 0.
					dif = Center - Mathf.Round(CheckGrid.centeredObject.transform.position.x*100)/100;
				
					if (dif < 0.3)
					{
						CheckGrid.centeredObject.transform.localScale = new Vector3(1-dif, 1-dif, 0);
					
						if (CheckGrid.centeredObject.transform.localPosition.y <= 80)
						{
							CheckGrid.centeredObject.transform.localPosition = new Vector3(CheckGrid.centeredObject.transform.localPosition.x, dif*200,
							CheckGrid.centeredObject.transform.localPosition.z);
						
							if (Centeri+1 < CheckGrid.transform.childCount)
							{
								CheckGrid.transform.GetChild(Centeri+1).localPosition = new Vector3(CheckGrid.transform.GetChild(Centeri+1).localPosition.x,
								80-dif*200, CheckGrid.transform.GetChild(Centeri+1).localPosition.z);
							}
						}
					
						if (Centeri+1 < CheckGrid.transform.childCount)
						{
							CheckGrid.transform.GetChild(Centeri+1).localScale = new Vector3(0.8f+dif, 0.8f+dif, 0);
						}
					}
				}
			}
			
			// Every child more than one place left of the centre is held at scale 0.8 and y 80.
			if (Centeri > 1)
			{
				for (int i = 0; i < Centeri-1; i++)
				{
					CheckGrid.transform.GetChild(i).localScale = new Vector3(0.8f, 0.8f, 0);
					CheckGrid.transform.GetChild(i).localPosition = new Vector3(CheckGrid.transform.GetChild(i).localPosition.x, 80,
					CheckGrid.transform.GetChild(i).localPosition.z);
				}
			}
			
			// Every child more than one place right of the centre is held the same way.
			if (Centeri < CheckGrid.transform.childCount - 2)
			{
				for (int i = Centeri+2; i < CheckGrid.transform.childCount; i++)
				{
					CheckGrid.transform.GetChild(i).localScale = new Vector3(0.8f, 0.8f, 0);
					CheckGrid.transform.GetChild(i).localPosition = new Vector3(CheckGrid.transform.GetChild(i).localPosition.x, 80,
					CheckGrid.transform.GetChild(i).localPosition.z);
				}
			}
		}
	}
}
