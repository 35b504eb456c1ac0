using UnityEngine;

public class InputGame : MonoBehaviour {

    private const float TIMEDELAY = 0.4f;

    private float delay;
    private int mIndex;

    void Start()
    {
        GlobalVar.songByte = new byte[4];
        mIndex = 0;
    }

    void Update()
    {
        delay -= Time.deltaTime;
        if (delay <= 0)
        {
            AddButton();
        }
    }

    public void AddButton()
    {
        if (mIndex >= GlobalVar.songByte.Length)
        {
            // Once the array is full it grows by one row, so a song of any length is kept.
            System.Array.Resize(ref GlobalVar.songByte, mIndex + 1);
        }
        // Each tick stores the lanes gathered since the last tick as one row, then clears them.
        GlobalVar.songByte[mIndex] = GlobalVar.holder;
        mIndex++;
        GlobalVar.holder = 0;

        GlobalVar.songString = GeInputText();

        // One row is recorded every 0.4 seconds.
        delay = TIMEDELAY;
    }

    public string GeInputText()
    {
        string resultInputCode = string.Empty;
        for (int i = 0; i < mIndex; i++)
        {
            // Values are joined with commas, so rows such as 1,2 and 12 give different texts.
            if (i > 0) resultInputCode += ",";
            resultInputCode += GlobalVar.songByte[i].ToString();
        }
        return resultInputCode;
    }
}
