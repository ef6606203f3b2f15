/*
 * Shows an integer with one ObjectSequence per digit, setting each child index to the digit and
 * hiding leading zeros; Number returns the last value set.
 */
using UnityEngine;
using EduUtils.Visual;

public class NumberDisplay : MonoBehaviour {

	public ObjectSequence[] numberRenderer;

    [SerializeField][ReadOnly]
    int number;
    public int Number {
        get {
            return number;
        }
    }

    public void setNumber(int number) {
        this.number = number;
        string str = number.ToString();
        // Too many digits logs an error and leaves the visuals unchanged, though Number still
        // changes.
        if (str.Length > numberRenderer.Length)
        {
            Debug.LogError("Number to high for this display");
        }
        else {
            // Pads with zeros on the left; with 3 renderers, 42 becomes "042", the first digit is
            // hidden and 4 and 2 are shown.
            while (str.Length < numberRenderer.Length) {
                str = 0 + str;
            }

            var chars = str.ToCharArray();
            
            bool started = false;

            for (int i = 0; i < chars.Length; i++)
            {
                // For the value 0 every character is '0', so every digit stays hidden.
                if (chars[i] == '0' && !started)
                {
                    numberRenderer[i].gameObject.SetActive(false);
                }
                else {
                    numberRenderer[i].gameObject.SetActive(true);
                    started = true;
                    numberRenderer[i].setCurrentChildIndex(int.Parse(chars[i].ToString())) ;
                }

            }
        }
    
    }

}
