/*
 * Tracks a 13-step input sequence. A matching index advances the position, any mismatch resets it
 * to 0, and matching the last step switches the menu to the Compass page.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Easter {

	static List<int> easterSequence = new List<int>();

	static int easterPosition;



    static Easter()
    {
        easterSequence.Add(0);
        easterSequence.Add(2);
        easterSequence.Add(2);

        easterSequence.Add(0);
        easterSequence.Add(3);
        easterSequence.Add(3);

        easterSequence.Add(0);
        easterSequence.Add(3);
        easterSequence.Add(2);
        easterSequence.Add(3);
        easterSequence.Add(2);
        easterSequence.Add(0);
        easterSequence.Add(1);

    }


   

	public static void addEaster(int index){
        // After a success the position stays on the last step, so repeating the final index
        // switches again.
        if (index == easterSequence[easterPosition])
        {
            if (easterPosition == easterSequence.Count - 1)
            {
                Globals.Instance.Menu.SwitchToPage(PageModel.PageSceneEnum.Compass, PageTransitionEnum.ParentPage);
            }
            else
            {
                easterPosition = easterPosition + 1;
            }
        }
        else{
            easterPosition = 0;
        }
    }   
}
