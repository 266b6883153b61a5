/*
 * Draws text as child sprites, one object per character, in two modes. setStringValue lays out a
 * string from a shared glyph sheet using per-character widths and records the total width for
 * callers that need to fit it. setValue writes a non-negative integer with numberSprites at a
 * fixed labelSize pitch. Both destroy the previous children first, keep the new ones in digits and
 * copy this object's sorting layer and order onto each child.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextComponent : MonoBehaviour
{
    public Sprite[] numberSprites;
	private int value = 0;

    public GameObject digitPrefab;

    /// <summary>
    /// Holds the child sprite objects; after setStringValue a space is stored as a null entry, so
    /// loops over this list must skip nulls.
    /// </summary>
    protected List<GameObject> digits = new List<GameObject>();

    /// <summary>
    /// Sets the horizontal pitch between digits in setValue; setStringValue uses the per-character
    /// sizes instead.
    /// </summary>
    public float labelSize = 20;


    public ALIGN align = ALIGN.CENTER;
    
    public enum ALIGN
    {
        CENTER, LEFT, RIGHT
    }

    public Color color = new Color(1f, 1f, 1f, 1f);
    private TYPES type = TYPES.MEDIUM;

    private enum TYPES
    {
        MEDIUM
    }

    private string stringValue = string.Empty;

    /// <summary>
    /// Order matters here: a character's position in this array is the index of its sprite in
    /// GlobalSettings.instance.characterSprites.
    /// </summary>
    private char[] characters = new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A',
            'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W',
            'X', 'Y', 'Z', '.', ',', '£', '$', '€', '¥'};

    public struct InfoChar
    {
        public int index;
        public int size;
      
    }

    public Dictionary<char, InfoChar> indexes = new Dictionary<char, InfoChar>();
    /// <summary>
    /// Builds the lookup only once. Each entry holds the character's array position and its
    /// advance, which is 7 units, or 3 for '.' and ','.
    /// </summary>
    private void setIndexes()
    {
        if (indexes.Count > 0) return;
        for (int i = 0; i < characters.Length; i++)
        {
            InfoChar info = new InfoChar();
            info.index = i;
            info.size = 7;
            
            if (characters[i] == 'L')
            {
                 info.size = 7;
            }
            else if (characters[i] == '1')
            {
                 info.size = 7;
            }
            else if (characters[i] == 'M' || characters[i] == 'W')
            {
                info.size = 7;
            }
            else if (characters[i] == 'I')
            {
                info.size = 7;
            }
            else if (characters[i] == '.' || characters[i] == ',')
            {
                info.size = 3;
            }
            


            indexes.Add(characters[i], info);
        }

    }


    public void setStringValue(string v)
    {
        setIndexes();
        stringValue = v;

        for (int i = 0; i < digits.Count; i++)
        {
            if (digits[i] == null) continue;
            digits[i].renderer.enabled = false;
            Destroy(digits[i]);
        }

        digits.Clear();

        float counter = 3f;
        float offsetY = 0;

        if (align == ALIGN.LEFT)
        {
            counter = 3;
        }
        

        // The first pass sums the advances. A space counts 7, and characters missing from the
        // table count 0 and are skipped again in the drawing pass.
        totalSize = 0;
        for (int i = 0; i < v.Length; i++)
        {
            char cur = v[i];
            if (cur == ' ')
            {
                totalSize += 7;
                continue;
            }

            if (!indexes.ContainsKey(cur)) continue;
            totalSize += indexes[cur].size;

        }
        // Centring starts at 3 minus half the width. For "1.5" the width is 7 + 3 + 7 = 17, so the
        // glyphs land at -5.5, 1.5 and 4.5.
        if (align == ALIGN.CENTER)
        {
            counter -= totalSize / 2f;
        }
        int realId = 0;
        for (int i = 0; i < v.Length; i++)
        {
            char cur = v[i];
            if (cur == ' ')
            {
                counter += 7f;
                // The null placeholder keeps digits[realId] aligned with the glyph that is added
                // next; unknown characters add no entry and do not advance realId.
                digits.Add(null);
                realId++;
                continue;
            }

            offsetY = 0;
            if (cur == ',') {
                // Commas sit 2 units lower than the other glyphs.
                offsetY = -2;
            }
            if (!indexes.ContainsKey(cur)) continue;

            int index = indexes[cur].index;
            GameObject clone = Instantiate(digitPrefab) as GameObject;
            clone.transform.parent = gameObject.transform;
            digits.Add(clone);
            SpriteRenderer rend = digits[realId].renderer as SpriteRenderer;
            rend.sprite = GlobalSettings.instance.characterSprites[index];
            rend.enabled = true;
            rend.color = color;
            digits[realId].transform.localPosition = new Vector2(counter, offsetY);
            counter += indexes[cur].size;
            digits[realId].GetComponent<SpriteRenderer>().sortingLayerID = GetComponent<SpriteRenderer>().sortingLayerID;
            digits[realId].GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
            realId++;
        }
    }
    /// <summary>
    /// Stores the unscaled width of the last string set; setValue leaves it unchanged.
    /// </summary>
    private float totalSize = 0;
    public float getTotalSize()
    {
        return totalSize;
    }
    /// <summary>
    /// Counts every character of the string, including spaces and characters that were not drawn.
    /// </summary>
    public int getLength()
    {
        return stringValue.Length;
    }
    public void setValue(int v)
    {
        value = v;
        int digitsCounter = 0;

        for (int i = 0; i < digits.Count; i++)
        {
            if (digits[i] == null) continue;
            digits[i].renderer.enabled = false;
            Destroy(digits[i]);
        }

        digits.Clear();

        // Zero gets a single '0' glyph. A negative value enters the else branch, skips the loop
        // and ends with no digits.
        if (v == 0)
        {
            int digit = v % 10;

            if (digitsCounter >= digits.Count)
            {
                GameObject clone = Instantiate(digitPrefab) as GameObject;
                clone.transform.parent = gameObject.transform;
                digits.Add(clone);
            }
            SpriteRenderer rend = digits[digitsCounter].renderer as SpriteRenderer;
            rend.sprite = numberSprites[digit];
            rend.enabled = true;
            rend.color = color;
        }
        else
        {
            // Digits are produced from the ones place upward, so digits[0] is the ones digit.
            while (v > 0)
            {
                int digit = v % 10;

                if (digitsCounter >= digits.Count)
                {
                    GameObject clone = Instantiate(digitPrefab) as GameObject;
                    clone.transform.parent = gameObject.transform;
                    digits.Add(clone);
                }
                SpriteRenderer rend = digits[digitsCounter].renderer as SpriteRenderer;
                rend.sprite = numberSprites[digit];
                rend.enabled = true;
                rend.color = color;

                v = v / 10;
                digitsCounter++;
            }
        }
        // Digit i sits at -i * labelSize plus an offset. For 123 with labelSize 20, CENTER adds 20
        // and places the digits at -20, 0 and 20. LEFT adds 40, which puts the leading digit at 0.
        // RIGHT adds nothing, so the ones digit is at 0 and the number grows leftward.
        for (int i = 0; i < digits.Count; i++)
        {

            if (align == ALIGN.CENTER)
            {
                digits[i].transform.localPosition = new Vector2(-(i * labelSize), 0f) + new Vector2((digits.Count - 1) * labelSize / 2f, 0f);
            }
            else if (align == ALIGN.LEFT)
            {
                digits[i].transform.localPosition = new Vector2(-(i * labelSize), 0f) + new Vector2((digits.Count - 1) * labelSize, 0f);
            }
            else if (align == ALIGN.RIGHT)
            {
                digits[i].transform.localPosition = new Vector2(-(i * labelSize), 0f);
            }
            
            digits[i].GetComponent<SpriteRenderer>().sortingLayerID = GetComponent<SpriteRenderer>().sortingLayerID;
            digits[i].GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
        }
        setScale(1f);
    }


    public int getValue()
    {
        return value;
    }
    public string getStringValue() {
        return stringValue;
    }

    public void setVisible(bool v)
    {
        for (int i = 0; i < digits.Count; i++)
        {
            if (digits[i] == null) continue;
            digits[i].gameObject.SetActive(v);
        }
    }

    /// <summary>
    /// Sets both this object and each child to scale s; with no children, nothing changes.
    /// </summary>
    public void setScale(float s)
    {
        for (int i = 0; i < digits.Count; i++)
        {
            Vector3 theScale = digits[i].transform.localScale;
            theScale.x = s;
            theScale.y = s;
            transform.localScale = theScale;
            digits[i].transform.localScale = theScale;
        }
    }
    /// <summary>
    /// Scales only this object, which scales all children with it and leaves their own scales as
    /// they are.
    /// </summary>
    public void setScale2(float f)
    {
        Vector3 theScale = transform.localScale;
        theScale.x = f;
        theScale.y = f;
        transform.localScale = theScale;
    }
}
