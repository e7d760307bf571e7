/*
 * Shows a non-negative integer through the inherited character-grid text display, right-aligned in
 * a set number of digit slots with an optional prefix and suffix character. The setters store a
 * value and raise m_bNeedToUpdateDisplay only when something changed. DoUpdateDisplay then writes
 * characters into m_text from the right end before handing off to the base class. When m_bShowText
 * is set, the digit layout is skipped and m_text goes to the base class as it stands.
 */
using UnityEngine;

public class JNumberDisplay : JTextDisplay
{
	protected long m_number = 0;
	private int m_numDigits = 0;
    private char m_prefixChar = (char)0;
    private char m_suffixChar = (char)0;
    private bool m_bShowText = false;
    private bool m_bShowZero = true;
	
    public JNumberDisplay(JSceneManager sceneManager) : base(sceneManager)
    {
    }
    
    public override void Create(string spriteManagerName, string characterMap, JIntVector2 uvPos, JIntVector2 uvSize, JIntVector2 charGridSize)
    {
        base.Create(spriteManagerName, characterMap, uvPos, uvSize, charGridSize);
    }
	
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
	
	public void SetNumDigits(int numDigits)
	{
        m_numDigits = numDigits;
        // The two extra slots leave room for the prefix and the suffix character.
        SetMaxTextLength(m_numDigits + 2);
    }
		
	public virtual void SetNumber(long number)
	{
        // The sign is dropped, so -42 is shown as 42.
        number = System.Math.Abs(number);
        if (m_number == number)
        {
            return;
        }
        
		m_number = number;
        m_bNeedToUpdateDisplay = true;
	}
    
    /// <summary>
    /// Sizes the digit count to the value itself: 12345 gives five digits and seven text slots.
    /// </summary>
    public void SetNewNumber(long number)
    {
        SetNumber(number);
        
        string numberString = m_number.ToString();
        SetNumDigits(numberString.Length);
    }

    public void SetShowZero(bool bShowZero)
    {
        if (m_bShowZero == bShowZero)
        {
            return;
        }
        
        m_bShowZero = bShowZero;
        m_bNeedToUpdateDisplay = true;
    }

    public void SetPrefixChar(char prefixChar)
    {
        // The comparison happens after upper-casing, so 'x' and 'X' count as the same prefix.
        prefixChar = char.ToUpper(prefixChar);
        if (m_prefixChar == prefixChar)
        {
            return;
        }
        
        m_prefixChar = prefixChar;
        m_bNeedToUpdateDisplay = true;
    }

    public void SetSuffixChar(char suffixChar)
    {
        suffixChar = char.ToUpper(suffixChar);
        if (m_suffixChar == suffixChar)
        {
            return;
        }

        m_suffixChar = suffixChar;
        m_bNeedToUpdateDisplay = true;
    }
    
    public void SetShowText(bool bShowText)
    {
        if (m_bShowText == bShowText)
        {
            return;
        }
        
        m_bShowText = bShowText;
        m_bNeedToUpdateDisplay = true;
    }

	public long GetNumber()
	{
		return m_number;
	}
	
	public override void DoUpdateDisplay()
    {
        if (!m_bShowText)
        {
            if (!m_bNeedToUpdateDisplay)
            {
                return;
            }
            
            // Filling runs leftward from the last slot: suffix, digits from least significant,
            // prefix, then blanks. In a six-slot m_text, number 42 with four digits and suffix 'P'
            // gives _0042P, where _ is char 0. With show-zero off the same value gives ___42P.
            int textCurrPos = m_text.Count - 1;
            if (m_suffixChar != 0)
            {
                m_text[textCurrPos] = m_suffixChar;
                textCurrPos--;
            }
            
            string numberString = m_number.ToString();
            int numberCurrPos = numberString.Length - 1;
            
            // Digits beyond m_numDigits are not drawn, so 12345 in three digits shows 345.
            for (int i = 0; i < m_numDigits; ++i)
            {
                if ((m_bShowZero || numberCurrPos >= 0))
                {
                    m_text[textCurrPos] = (numberCurrPos >= 0) ? numberString[numberCurrPos] : '0';
                    textCurrPos--;
                }
                
                numberCurrPos--;
            }
            
            if (m_prefixChar != 0)
            {
                m_text[textCurrPos] = m_prefixChar;
                textCurrPos--;
            }
            
            while (textCurrPos >= 0)
            {
                m_text[textCurrPos] = (char)0;
                textCurrPos--;
            }
        }

        base.DoUpdateDisplay();
    }
}
