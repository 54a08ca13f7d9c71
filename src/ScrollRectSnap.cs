using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Horizontal carousel that snaps to the button nearest the center and moves buttons to the far
/// side so the list wraps.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
    public int startButton = 1; //button you want to start the screen on, don't make bigger than total number of buttons
    float lerpSpeed = 5f;
    bool targetNearestButton = true;
    public RectTransform panel; //Reference to the panel that holds all of the content. This is the object that will be moving
    public Button[] bttn; //Reference to the array of buttons
    public GlowAnimation[] _GlowAnimations;
    public RectTransform center; //CenterPoint of the ScrollRect
    public GameObject _goBetMenu;
    public float[] distance; //The distance from each button to the centerpoint
    public float[] distReposition; 
    bool dragging = false;
    int bttnDistance; //distance between buttons, used to calculate when to reposition the buttons 
    int minButtonNum; //holds the number of the button that has the min distance
    int bttnLength; // save the length of the bttn array
    bool messageSend;
    int curIndex;
    int scrollRange;
    
    
    // Use this for initialization
    void Start ()
    {
        // Below 100 chips the inspector value is kept. 100–499 chips starts on button 7, and 500
        // or more on button 1.
        if (PlayerPrefs.GetInt("ChipsCount") >= 100 && PlayerPrefs.GetInt("ChipsCount") < 500)
        {
            startButton = 7;
        }
        else if(PlayerPrefs.GetInt("ChipsCount") >= 500)
        {
            startButton = 1;
        }

        // curIndex is zero-based while startButton is one-based.
        curIndex = startButton-1;
        //save how many buttons are passed through the inspector
        bttnLength = bttn.Length; 
        
        //set the arrays equal to the number of buttons 
        distance = new float[bttnLength];
        distReposition = new float[bttnLength];
        
        //Get the distance between buttons 
        bttnDistance = (int)Mathf.Abs(bttn[1].GetComponent<RectTransform>().anchoredPosition.x - bttn[0].GetComponent<RectTransform>().anchoredPosition.x);
        
        //Set the starting position of the window
        panel.anchoredPosition = new Vector2((-(startButton-1)) *675, 0f);
        
        // Calculate the scroll range
        scrollRange = 0;
        for (int i = 0; i < bttnLength-1; i++)
        {
            scrollRange += (int)Mathf.Abs(bttn[i+1].GetComponent<RectTransform>().anchoredPosition.x - bttn[i].GetComponent<RectTransform>().anchoredPosition.x);
        }
        // The sum of gaps is divided by 100 using integer division. For example, gaps totalling
        // 4050 give 40.
        scrollRange /= 100;
    }
    
    void Update()
    {
        for (int i = 0; i < bttn.Length; i++)
        {
            distReposition[i] = center.GetComponent<RectTransform>().position.x - bttn[i].GetComponent<RectTransform>().position.x;
            distance[i] = Mathf.Abs(distReposition[i]);
            
            // A button past half the range on either side jumps one full cycle (button count ×
            // spacing) to the other side.
            if (distReposition[i] > scrollRange / 2)
            {
                float curX =  bttn[i].GetComponent<RectTransform>().anchoredPosition.x;
                float curY = bttn[i].GetComponent<RectTransform>().anchoredPosition.y;
                
                Vector2 newAnchoredPos = new Vector2(curX + (bttnLength * bttnDistance), curY);
                bttn[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
            }
            
            if (distReposition[i] < -scrollRange / 2)
            {
                float curX = bttn[i].GetComponent<RectTransform>().anchoredPosition.x;
                float curY = bttn[i].GetComponent<RectTransform>().anchoredPosition.y;
                
                Vector2 newAnchoredPos = new Vector2(curX - (bttnLength * bttnDistance), curY);
                bttn[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
            }
        }
        
        if (targetNearestButton)
        {
            // Uses an exact float match. On a tie the later button wins.
            float minDistance = Mathf.Min(distance); // get the min distance
            
            for (int a = 0; a < bttn.Length; a++)
            {
                if (minDistance == distance[a])
                {
                    minButtonNum = a;
                    curIndex = a;
                }
            }
        }

        if (!dragging)
        {
            LerpToBttn(-bttn[minButtonNum].GetComponent<RectTransform>().anchoredPosition.x);
        }
        
    }
    
    void LerpToBttn(float position)
    {
        float newX;
        // Eases by deltaTime × 5 per frame, then snaps once within 3 units, so the approach ends
        // in finite time.
        newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * lerpSpeed);
        if (Mathf.Abs(position - newX) < 3f)
        {
            newX = position;
        }
        // messageSend makes the snap side effects fire once per settle. Only StartDrag re-arms it.
        // Positions are compared by magnitude within 4 units.
        if (Mathf.Abs(newX) >= Mathf.Abs(position) - 4 && Mathf.Abs(newX) <= Mathf.Abs(position) + 4 && messageSend == false)
        {
            messageSend = true;
            SendMessageFromButton(minButtonNum);
            SetCurrentActiveGame(minButtonNum);    
            _goBetMenu.GetComponent<BetMenu>().UpdateBetAmount(minButtonNum);
        }
        
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
        panel.anchoredPosition = newPosition;
    }
    
    void SendMessageFromButton(int bttnIndex)
    {
        if (bttnIndex-1 == 3) //bttn 3 is your target button
        {
            Debug.Log("MESSAGE SEND");
        }
    }

    public void StartDrag()
    {
        messageSend = false;
        lerpSpeed = 5;
        dragging = true;
        targetNearestButton = true;
    }
    
    public void EndDrag()
    {
        dragging = false;
    }

    public void GoToNextButton()
    {
        CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
        // Turning off nearest-button targeting keeps Update easing toward the chosen button. It
        // stays off until the next drag.
        targetNearestButton = false;
        Debug.Log("NEXT BUTTON PRESSED");
        // Stepping past the last button wraps to the first, and stepping back from the first wraps
        // to the last.
        if (curIndex < bttnLength-1)
        {
            curIndex++;
            minButtonNum = curIndex;
        }
        else
        {
            curIndex = 0;
            minButtonNum = curIndex;
        } 
        SetCurrentActiveGame(minButtonNum);
        _goBetMenu.GetComponent<BetMenu>().UpdateBetAmount(minButtonNum);
   }
    public void GoToPreviousButton()
    {
        CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
        targetNearestButton = false;
        Debug.Log("PREVIOUS BUTTON PRESSED");
        if (curIndex > 0)
        {
            curIndex--;
            minButtonNum = curIndex;
        }
        else
        {
            curIndex = bttnLength - 1;
            minButtonNum = curIndex;
        }
        SetCurrentActiveGame(minButtonNum);
        _goBetMenu.GetComponent<BetMenu>().UpdateBetAmount(minButtonNum);
      }
    /// <summary>
    /// Moves the panel to that page; Update then settles on it. Called after Start.
    /// </summary>
    public void SetPageIndex(int index)
    {
        panel.anchoredPosition = new Vector2(-index * 675, 0f);
    }
    public int getCurrentIndex()
    {
        return curIndex;
    }
    void SetCurrentActiveGame(int index)
    {
        // Only the given index glows. An index out of range turns every glow off.
        for(int i=0;i<_GlowAnimations.Length;i++)
        {
            if(i != index)
            {
                _GlowAnimations[i].MakeActive(false);
            }
            else
            {
                _GlowAnimations[i].MakeActive(true);
            }    
        }
        
    }
  
}
