/*
 * Runs regex replace and match operations whose options are chosen by name from a text string. The
 * options and the last match are kept in static fields shared by all instances. SetRegexOptions
 * must be called first: it passes each option name to SetOp, which sets the matching static field
 * either to that option or to None, and it returns the names that were turned on. ReplaceX and
 * MatchX combine all nine fields with OR. MatchX stores its Match so that GetMatchGroups and
 * GetNextMatch can walk through it. r_rn and RN_R convert line endings between CR and CRLF.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

class digitRegex2
{
    /// <summary>
    /// Last match from MatchX; it stays null until MatchX runs, so GetMatchGroups and GetNextMatch
    /// depend on MatchX having been called first.
    /// </summary>
    private static Match m = null;
    private static RegexOptions IgnoreCase = RegexOptions.None;	//(大文字と小文字を区別しません。)	1	        RegexOptions.IgnoreCase
    private static RegexOptions Singleline = RegexOptions.None;	//(標準モードで、文字列全体を1つの行にして解釈します。)	2	RegexOptions.Singleline
    private static RegexOptions Compiled = RegexOptions.None;	//(マッチングを高速化するために解釈済みコードではなくMSILにコンパイルします。( .NET framework 2.0以降))	3 RegexOptions.Compiled
    private static RegexOptions CultureInvariant = RegexOptions.None;	//(言語の依存性の比較を無視します。)	4	RegexOptions.CultureInvariant
    private static RegexOptions ECMAScript = RegexOptions.None;	//(NET framework 2.0以降)( ECMAScriptの動作に従います。)	5	RegexOptions.ECMAScript
    private static RegexOptions ExplicitCapture = RegexOptions.None;	//((?<name>subexpression)形式の名前付きグループのみ、マッチをキャプチャします。)	6	RegexOptions.ExplicitCapture
    private static RegexOptions IgnorePatternWhitespace = RegexOptions.None;	//(パターンから非意味の空白文字を除外します。)	7	RegexOptions.IgnorePatternWhitespace
    private static RegexOptions Multiline = RegexOptions.None;	//(複数行モードで、^と$はそれぞれ行の先頭と末尾に一致するようになります。)	8	RegexOptions.Multiline
    private static RegexOptions RightToLeft = RegexOptions.None;	//(文字列を右から左の向きに検索します。)	9	RegexOptions.RightToLeft
    //Compiled	0x0000008	(マッチングを高速化するために解釈済みコードではなくMSILにコンパイルします。( .NET framework 2.0以降))	
    //CultureInvariant	0x0000200	(言語の依存性の比較を無視します。)	
    //ECMAScript	0x0000100	(NET framework 2.0以降)( ECMAScriptの動作に従います。)	
    //ExplicitCapture	0x0000004	((?<name>subexpression)形式の名前付きグループのみ、マッチをキャプチャします。)	
    //IgnoreCase	0x0000001	(大文字と小文字を区別しません。)	
    //IgnorePatternWhitespace	0x0000020	(パターンから非意味の空白文字を除外します。)	
    //Multiline	0x0000002	(複数行モードで、^と$はそれぞれ行の先頭と末尾に一致するようになります。)	
    //None	0x0000000	(すべてのオプションを指定しません。)	
    //RightToLeft	0x0000040	(文字列を右から左の向きに検索します。)	
    //Singleline	0x0000010	(標準モードで、文字列全体を1つの行にして解釈します。)
    public string SetRegexOptions(string op)
    {
        // For op "multiline, ignorecase", this returns "IgnoreCase Multiline " with a trailing
        // space, and the names always come in the fixed order of the calls below.
        string op2;

        //IgnoreCase,Compiled,CultureInvariant,ECMAScript,ExplicitCapture,IgnorePatternWhitespace,Multiline,RightToLeft,Singleline
        op2 = SetOp("IgnoreCase", op, RegexOptions.IgnoreCase);
        op2 += SetOp("Singleline", op, RegexOptions.Singleline);
        op2 += SetOp("Compiled", op, RegexOptions.Compiled);
        op2 += SetOp("CultureInvariant", op, RegexOptions.CultureInvariant);
        op2 += SetOp("ECMAScript", op, RegexOptions.ECMAScript);
        op2 += SetOp("ExplicitCapture", op, RegexOptions.ExplicitCapture);
        op2 += SetOp("IgnorePatternWhitespace", op, RegexOptions.IgnorePatternWhitespace);
        op2 += SetOp("Multiline", op, RegexOptions.Multiline);
        op2 += SetOp("RightToLeft", op, RegexOptions.RightToLeft);
        return op2;

    }
    public string SetOp(string Sr,string op,RegexOptions ro)
    {

        string op2;
        Regex reg;
        // The option name is matched as a case-insensitive substring anywhere in op, so
        // "ignorecase" counts, and any text that contains a name turns that option on.
        reg = new Regex(Sr , RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if(reg.IsMatch(op) == false)
        {
            // A name that is not found resets its field to None, so each SetRegexOptions call
            // replaces the whole previous set instead of adding to it.
            ro = RegexOptions.None;
        }

        if(Sr == "IgnoreCase")
        {
            IgnoreCase = ro;
        }
        if(Sr == "Singleline")
        {
            Singleline = ro;
        }
        if (Sr == "Compiled")
        {
            Compiled = ro;
        }
        if (Sr == "CultureInvariant")
        {
            CultureInvariant = ro;
        }
        if (Sr == "ECMAScript")
        {
            ECMAScript = ro;
        }
        if (Sr == "ExplicitCapture")
        {
            ExplicitCapture = ro;
        }
        if (Sr == "IgnorePatternWhitespace")
        {
            IgnorePatternWhitespace = ro;
        }
        if (Sr == "Multiline")
        {
            Multiline = ro;
        }
        if (Sr == "RightToLeft")
        {
            RightToLeft = ro;
        }
        op2 = "";
        // Returns the name plus a space only when the option is on, which lets SetRegexOptions
        // join the results by concatenation.
        if (ro != RegexOptions.None)
        {
            op2 = Sr + " ";
        }
        return op2;

    }

    public string ReplaceX(string StrRegex, string source, string replacewith)
    {
        // Fields left at None add nothing to the OR, so only the options turned on by the last
        // SetRegexOptions call take effect.
        RegexOptions g = IgnoreCase
                | Singleline
                | Compiled
                | CultureInvariant
                | ECMAScript
                | ExplicitCapture
                | IgnorePatternWhitespace
                | Multiline
                | RightToLeft;

        Regex regReplace = new Regex(StrRegex, g);
        string ret = regReplace.Replace(source, replacewith);
        return ret;

    }
    public string MatchX(string StrRegex,string source)
    {
        //最後に改行のない文字列にマッチしない。

        if(new Regex("\r\n", RegexOptions.Singleline).IsMatch(source) == false)
        {
            // Runs only when source has no CRLF at all, and then each lone CR becomes CRLF; "a\rb"
            // becomes "a\r\nb". Text that already has any CRLF is left unchanged.
            Regex reg3;
            reg3 = new Regex("\r", RegexOptions.Singleline);
            source = reg3.Replace(source, "\r\n");
        }

        RegexOptions g = IgnoreCase
                     | Singleline
                     | Compiled
                     | CultureInvariant
                     | ECMAScript
                     | ExplicitCapture
                     | IgnorePatternWhitespace
                     | Multiline
                     | RightToLeft;

        Regex regMatch = new Regex(StrRegex, g);

        // Stored in the static m so that later group and next-match calls continue from this
        // result; ToString gives the matched text, or an empty string when nothing matched.
        m = regMatch.Match(source);
        return m.ToString();
    }

    public string GetMatchGroups(string g)
    {
        // The group is looked up by string, so it can be a name or a number such as "1".
        return m.Groups[g].Value;
    }
    public string GetNextMatch()
    {
        // Advances the shared match; once past the last match, Value is empty.
        m = m.NextMatch();
        return m.Value;
    }


    public string r_rn(string source)
    {
        // Applies the same CR-to-CRLF conversion as MatchX and returns the text.
        if (new Regex("\r\n", RegexOptions.Singleline).IsMatch(source) == false)
        {
            Regex reg3;
            reg3 = new Regex("\r", RegexOptions.Singleline);
            source = reg3.Replace(source, "\r\n");
        }
        return source;

    }
    public string RN_R(string source)
    {

        bool tf;

        // Works in two passes: CRLF pairs become CR first, then any remaining LF becomes CR, so
        // "a\r\nb\nc" becomes "a\rb\rc". Replacing LF first would turn each CRLF into two CRs.
        tf = new Regex("\r\n", RegexOptions.Singleline).IsMatch(source);
        if (tf == true)
        {
            Regex reg2;
            reg2 = new Regex("\r\n", RegexOptions.Singleline);
            source = reg2.Replace(source, "\r");
        }

        tf = new Regex("\n", RegexOptions.Singleline).IsMatch(source);
        if (tf == true)
        {
            Regex reg3;
            reg3 = new Regex("\n", RegexOptions.Singleline);
            source = reg3.Replace(source, "\r");
        }
        return source;


    }
}
