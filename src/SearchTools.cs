/*
 * Turns search text into SQL that finds records through n-gram index tables. NormalizeString folds
 * text to one comparable form (wide katakana, lower case, runs of control characters collapsed to
 * \x01). The Get*gramCode methods pack one, two or four UTF-16 units of that text into a short,
 * int or long code. Each Make*SqlCommand reads table and column names from the settings object,
 * splits the search into grams, and emits a query that keeps a data row only if its ID has index
 * entries for every gram at the right offset from the first one. The Int variants normalize the
 * search and compare numeric codes, the Char variants compare the search characters as given, and
 * MakeLikeSqlCommand scans the text column directly.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;

namespace GramLoc
{
 public class SearchTools
 {
  /// <summary>
  /// Source of every table and column name; each Make*SqlCommand except MakeLikeSqlCommand returns
  /// null when GetTableNames gives null for the data table or its index.
  /// </summary>
  protected GramLocSettings mSettings;

  public SearchTools(GramLocSettings settings)
  {
   mSettings=settings;
  }

  /// <summary>
  /// StrConv with Wide|Katakana under the Japanese locale 0x411 turns narrow forms into full-width
  /// ones and hiragana into katakana, so both spellings of a word reach the index as the same
  /// characters.
  /// </summary>
  public string NormalizeString(string text)
  {
   // Normalize everything via L"#wcs2kana" and L"#lcmaplower"
   string text2=Strings.StrConv(text,VbStrConv.Wide | VbStrConv.Katakana,0x411);
   // Trim runs before the control-character pass, so a tab or line break at either end is dropped
   // rather than turned into \x01.
   text2=text2.ToLower().Trim();

   StringBuilder sb=new StringBuilder();
   // 0xff is not below ' ', so the first control character of the text is always emitted instead
   // of skipped.
   char charPrev=(char)0xff;
   for(int n=0;n<text2.Length;n++)
   {
    // A run such as CR LF TAB between two letters becomes a single \x01: the CR is appended as
    // \x01, and the LF and TAB are skipped because the previous character is also a control
    // character.
    if(text2[n]<' ')
    {
     // Compress several control-characters to L"\1"
     if(charPrev<' ')
      continue;
     sb.Append('\x01');
    }
    else
     sb.Append(text2[n]);

    // Only reached for appended characters; a skipped control leaves charPrev on the earlier
    // control, which keeps the whole run collapsed.
    charPrev=text2[n];
   }
   return sb.ToString();
  }

  public string NormalizeTextData(string text)
  {
   // The leading and trailing \x01 give the start and end of the text the same boundary code as an
   // inner control run, so grams at a record's edges contain it.
   return "\x01"+NormalizeString(text)+"\x01";
  }


 /*---------------------------------------------------------------------------------------*/
 // support module for pre-normalized full-text search

  public short Get1gramCode(string text,int index)
  {
   // L"\1\1ŽŽŒê\1" => {L'\x01',L'\x01',L'ŽŽ',L'Œê',L'\x01',L'\x00'}
   char ch=text[index];
   // Any control character, not only \x01, maps to code 1, so unnormalized text codes its controls
   // like normalized text. Units at or above 0x8000 come out negative after the cast to short.
   if(ch<' ')
    return 0x0001;
   else
    return(short)ch;
  }

  /// <summary>
  /// Puts the unit at index in the high 16 bits and the next one in the low 16; past the end the
  /// low half stays 0, so a one-character search yields its code shifted left by 16.
  /// </summary>
  public int Get2gramCode(string text,int index)
  {
   // L"\1\1ŽŽŒê\1" => {L'\x0101',L'\x01ŽŽ',L'ŽŽŒê',L'Œê\x01',L'\x00\x00'}
   int code=Get1gramCode(text,index)<<16;
   // The (UInt16) cast stops a negative short from sign-extending over the high half.
   if(index+1<text.Length)
    code|=(UInt16)Get1gramCode(text,index+1);
   return code;
  }

  /// <summary>
  /// The unit at index fills bits 48-63 and the next three fill the lower 16-bit slots; missing
  /// units leave zeros that MakeInt4SqlCommand's short-search ranges fill with ones. The first unit
  /// needs no UInt16 cast because shifting by 48 pushes any sign-extension bits out.
  /// </summary>
  public long Get4gramCode(string text,int index)
  {
   // L"\1\1ŽŽŒê\1" => {L'\x0101\n01ŽŽ',L'\x01ŽŽŒê\1',L'ŽŽŒê\1\x00',L'Œê\1\x00\x00',
   long code=(long)Get1gramCode(text,index)<<48;
   if(index+1<text.Length)
    code|=(long)(UInt16)Get1gramCode(text,index+1)<<32;
   if(index+2<text.Length)
    code|=(long)(UInt16)Get1gramCode(text,index+2)<<16;
   if(index+3<text.Length)
    code|=(UInt16)Get1gramCode(text,index+3);
   return code;
  }

 /*---------------------------------------------------------------------------------------*/
 // SQL-command-maker

  protected string GetTableAlias(int n)
  {
   // Each gram position gets its own alias so the nested subqueries can refer back to alias 0; n=3
   // gives [idx_table3].
   return String.Format("[idx_table{0}]",n);
  }

  /// <summary>
  /// Matches one index row per normalized character: the outer subquery picks IDs whose alias-0 row
  /// has the first character's code, and each later character n adds a nested ID IN subquery
  /// requiring the same ID at position alias-0 position + n. For "ab" that means a at p and b at
  /// p+1. The search must be non-empty after normalization, since Get1gramCode reads index 0.
  /// </summary>
  public string MakeInt1SqlCommand(string strSearch)
  {
   // The data table's names give the table first, then the ID column that the index subquery
   // returns.
   string[] strTable=mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
   string[] strIdxInt1=mSettings.GetTableNames(GramLocSettings.Tables.IndexInt1);
   if(strTable==null || strIdxInt1==null)
    return null;

   string strTableLabel            =String.Format("[{0}]",strTable[0]);
   string strTableLabel_Id         =String.Format("[{0}]",strTable[1]);

   // Index layout by position: table, code column, record ID, character position.
   string strIdxInt1Label          =String.Format("[{0}]",strIdxInt1[0]);
   string strIdxInt1Label_Code     =String.Format("[{0}]",strIdxInt1[1]);
   string strIdxInt1Label_Id       =String.Format("[{0}]",strIdxInt1[2]);
   string strIdxInt1Label_Position =String.Format("[{0}]",strIdxInt1[3]);

   string str;
   int n;
   
   strSearch=NormalizeString(strSearch);
   str=
    "SELECT * FROM "+strTableLabel
    +"\nWHERE "+strTableLabel_Id+" IN("
    +"\n  SELECT DISTINCT "+strIdxInt1Label_Id
    +"\n  FROM "+strIdxInt1Label+" AS "+GetTableAlias(0)
    +"\n  WHERE "+GetTableAlias(0)+"."+strIdxInt1Label_Code+"='"+Get1gramCode(strSearch,0)+"'";
   // Codes go into the SQL as quoted decimal numbers.
   for(n=1;n<strSearch.Length;n++)
   {
    str
    +="\n  AND "+strIdxInt1Label_Id+" IN("
     +"\n    SELECT "+strIdxInt1Label_Id
     +" FROM "+strIdxInt1Label+" AS "+GetTableAlias(n)
     +"\n    WHERE "+GetTableAlias(n)+"."+strIdxInt1Label_Code+"='"+Get1gramCode(strSearch,n)+"'"
     +"\n    AND "+GetTableAlias(0)+"."+strIdxInt1Label_Id+"="+GetTableAlias(n)+"."+strIdxInt1Label_Id
     +"\n    AND ("+GetTableAlias(0)+"."+strIdxInt1Label_Position+"+"+n+")="+GetTableAlias(n)+"."+strIdxInt1Label_Position+")";
   }
   str+=");";
   return str;
  }

  /// <summary>
  /// Same query shape as MakeInt1SqlCommand, on the character index with each search character
  /// quoted as text; the search is not normalized, so it must already be in the indexed form, and
  /// Substring(0,1) needs at least one character.
  /// </summary>
  public string MakeChar1SqlCommand(string strSearch)
  {
   string[] strTable=mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
   string[] strIdxChar1=mSettings.GetTableNames(GramLocSettings.Tables.IndexChar1);
   if(strTable==null || strIdxChar1==null)
    return null;

   string strTableLabel            =String.Format("[{0}]",strTable[0]);
   string strTableLabel_Id         =String.Format("[{0}]",strTable[1]);

   string strIdxChar1Label         =String.Format("[{0}]",strIdxChar1[0]);
   string strIdxChar1Label_Code    =String.Format("[{0}]",strIdxChar1[1]);
   string strIdxChar1Label_Id      =String.Format("[{0}]",strIdxChar1[2]);
   string strIdxChar1Label_Position=String.Format("[{0}]",strIdxChar1[3]);

   string str,strChar1;
   int n;

   strChar1=strSearch.Substring(0,1).Replace("'","\n").Replace(@"\",@"\\");
   str=
    "SELECT * FROM "+strTableLabel
    +"\nWHERE "+strTableLabel_Id+" IN("
    +"\n  SELECT DISTINCT "+strIdxChar1Label_Id
    +"\n  FROM "+strIdxChar1Label+" AS "+GetTableAlias(0)
    +"\n  WHERE "+GetTableAlias(0)+"."+strIdxChar1Label_Code+"='"+strChar1+"'";
   for(n=1;n<strSearch.Length;n++)
   {
    strChar1=strSearch.Substring(n,1).Replace("'","\n").Replace(@"\",@"\\");
    str
    +="\n  AND "+strIdxChar1Label_Id+" IN("
     +"\n    SELECT "+strIdxChar1Label_Id+" FROM "+strIdxChar1Label+" AS "+GetTableAlias(n)
     +"\n    WHERE "+GetTableAlias(n)+"."+strIdxChar1Label_Code+"='"+strChar1+"'"
     +"\n    AND "+GetTableAlias(0)+"."+strIdxChar1Label_Id+"="+GetTableAlias(n)+"."+strIdxChar1Label_Id
     +"\n    AND ("+GetTableAlias(0)+"."+strIdxChar1Label_Position+"+"+n+")="+GetTableAlias(n)+"."+strIdxChar1Label_Position+")";
   }
   str+=");";
   return str;
  }

  /// <summary>
  /// Covers the normalized search with 2-grams at even offsets; an odd length adds one overlapping
  /// gram at Length-2 so the last character is still matched. For "abcde" the grams are ab at 0, cd
  /// at 2 and de at 3; for "abc", ab at 0 and bc at 1.
  /// </summary>
  public string MakeInt2SqlCommand(string strSearch)
  {
   string[] strTable=mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
   string[] strIdxInt2=mSettings.GetTableNames(GramLocSettings.Tables.IndexInt2);
   if(strTable==null || strIdxInt2==null)
    return null;

   string strTableLabel            =String.Format("[{0}]",strTable[0]);
   string strTableLabel_Id         =String.Format("[{0}]",strTable[1]);

   string strIdxInt2Label          =String.Format("[{0}]",strIdxInt2[0]);
   string strIdxInt2Label_Code     =String.Format("[{0}]",strIdxInt2[1]);
   string strIdxInt2Label_Id       =String.Format("[{0}]",strIdxInt2[2]);
   string strIdxInt2Label_Position =String.Format("[{0}]",strIdxInt2[3]);

   string str;
   int n;

   // make query string `str'

   strSearch=NormalizeString(strSearch);
   str=
     "SELECT * FROM "+strTableLabel
     +"\nWHERE "+strTableLabel_Id+" IN("
     +"\n  SELECT DISTINCT "+strIdxInt2Label_Id
     +"\n  FROM "+strIdxInt2Label+" AS "+GetTableAlias(0);

   // A single character has no full pair, so it matches every 2-gram it begins: for ア (0x30A2)
   // code2 is 0x30A20000 and the range runs to 0x30A2FFFF.
   if(strSearch.Length==1)
   {
    // expand L"c\0"-L"c\xffff"
    int maxChar2,minChar2,code2=Get2gramCode(strSearch,0);
    // OR with 0xffff sets only low bits and so never lowers the value; code2 stays the lower bound
    // even when it is negative.
    maxChar2=Math.Max(code2,code2 | 0xffff);
    minChar2=Math.Min(code2,code2 | 0xffff);
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxInt2Label_Code+" BETWEEN '"+minChar2+"' AND '"+maxChar2+"'";
   }
   else
   {
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxInt2Label_Code+"='"+Get2gramCode(strSearch,0)+"'";
    // n+1<Length keeps every gram full; the loop stops before a lone last character.
    for(n=2;n+1<strSearch.Length;n+=2)
    {
     str
     +="\n  AND "+strIdxInt2Label_Id+" IN("
      +"\n    SELECT "+strIdxInt2Label_Id+" FROM "+strIdxInt2Label+" AS "+GetTableAlias(n)
      +"\n    WHERE "+GetTableAlias(n)+"."+strIdxInt2Label_Code+"='"+Get2gramCode(strSearch,n)+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxInt2Label_Id+"="+GetTableAlias(n)+"."+strIdxInt2Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxInt2Label_Position+"+"+n+")="+GetTableAlias(n)+"."+strIdxInt2Label_Position+")";
    }
    // The tail offset Length-2 is odd here, so its alias never clashes with the even aliases from
    // the loop.
    if(strSearch.Length%2==1)
    {
     int n2=strSearch.Length-2;
     str
     +="\n  AND "+strIdxInt2Label_Id+" IN("
      +"\n    SELECT "+strIdxInt2Label_Id+" FROM "+strIdxInt2Label+" AS "+GetTableAlias(n2)
      +"\n    WHERE "+GetTableAlias(n2)+"."+strIdxInt2Label_Code+"='"+Get2gramCode(strSearch,n2)+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxInt2Label_Id+"="+GetTableAlias(n2)+"."+strIdxInt2Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxInt2Label_Position+"+"+n2+")="+GetTableAlias(n2)+"."+strIdxInt2Label_Position+")";
    }
   }   
   str+=");";
   return str;
  }

  /// <summary>
  /// Same gram layout as MakeInt2SqlCommand on the character index using the raw search text; a
  /// one-character search becomes a LIKE prefix with [, % and _ bracketed so they match literally.
  /// </summary>
  public string MakeChar2SqlCommand(string strSearch)
  {
   string[] strTable=mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
   string[] strIdxChar2=mSettings.GetTableNames(GramLocSettings.Tables.IndexChar2);
   if(strTable==null || strIdxChar2==null)
    return null;

   string strTableLabel            =String.Format("[{0}]",strTable[0]);
   string strTableLabel_Id         =String.Format("[{0}]",strTable[1]);

   string strIdxChar2Label         =String.Format("[{0}]",strIdxChar2[0]);
   string strIdxChar2Label_Code    =String.Format("[{0}]",strIdxChar2[1]);
   string strIdxChar2Label_Id      =String.Format("[{0}]",strIdxChar2[2]);
   string strIdxChar2Label_Position=String.Format("[{0}]",strIdxChar2[3]);

   string str,strChar2;
   int n,n2;

   str=
    "SELECT * FROM "+strTableLabel
    +"\nWHERE "+strTableLabel_Id+" IN("
    +"\n  SELECT DISTINCT "+strIdxChar2Label_Id
    +"\n  FROM "+strIdxChar2Label+" AS "+GetTableAlias(0);

   if(strSearch.Length==1)
   {
    // expand L"\0"-L"\xffff"
    strChar2=strSearch.Substring(0,1).Replace("'","\n").Replace(@"\",@"\\").Replace("[","[[]").Replace("%","[%]").Replace("_","[_]");
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxChar2Label_Code+" LIKE '"+strChar2+"%'";
   }
   else
   {
    // char2 array(search as maximum range)
    strChar2=strSearch.Substring(0,2).Replace("'","\n").Replace(@"\",@"\\");
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxChar2Label_Code+"='"+strChar2+"'";
    for(n=2;n+1<strSearch.Length;n+=2)
    {
     strChar2=strSearch.Substring(n,2).Replace("'","\n").Replace(@"\",@"\\");
     str
     +="\n  AND "+strIdxChar2Label_Id+" IN("
      +"\n    SELECT "+strIdxChar2Label_Id+" FROM "+strIdxChar2Label+" AS "+GetTableAlias(n)
      +"\n    WHERE "+GetTableAlias(n)+"."+strIdxChar2Label_Code+"='"+strChar2+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxChar2Label_Id+"="+GetTableAlias(n)+"."+strIdxChar2Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxChar2Label_Position+"+"+n+")="+GetTableAlias(n)+"."+strIdxChar2Label_Position+")";
    }
    if(strSearch.Length%2==1)
    {
     n2=strSearch.Length-2;
     strChar2=strSearch.Substring(n2,2).Replace("'","\n").Replace(@"\",@"\\");
     str
     +="\n  AND "+strIdxChar2Label_Id+" IN("
      +"\n    SELECT "+strIdxChar2Label_Id+" FROM "+strIdxChar2Label+" AS "+GetTableAlias(n2)
      +"\n    WHERE "+GetTableAlias(n2)+"."+strIdxChar2Label_Code+"='"+strChar2+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxChar2Label_Id+"="+GetTableAlias(n2)+"."+strIdxChar2Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxChar2Label_Position+"+"+n2+")="+GetTableAlias(n2)+"."+strIdxChar2Label_Position+")";
    }
   }
   str+=");";

   return str;
  }

  /// <summary>
  /// Uses 4-gram codes from the normalized search: searches of one to three units become a range
  /// over every gram they begin, longer ones use grams at offsets 0, 4, 8 and so on, plus one
  /// overlapping gram at Length-4 when the length is not a multiple of 4. For nine characters the
  /// grams start at 0, 4 and 5.
  /// </summary>
  public string MakeInt4SqlCommand(string strSearch)
  {
   string[] strTable=mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
   string[] strIdxInt4=mSettings.GetTableNames(GramLocSettings.Tables.IndexInt4);
   if(strTable==null || strIdxInt4==null)
    return null;

   string strTableLabel            =String.Format("[{0}]",strTable[0]);
   string strTableLabel_Id         =String.Format("[{0}]",strTable[1]);

   string strIdxInt4Label           =String.Format("[{0}]",strIdxInt4[0]);
   string strIdxInt4Label_Code      =String.Format("[{0}]",strIdxInt4[1]);
   string strIdxInt4Label_Id        =String.Format("[{0}]",strIdxInt4[2]);
   string strIdxInt4Label_Position  =String.Format("[{0}]",strIdxInt4[3]);

   string str;
   int n;

   // make query-string `str'

   strSearch=NormalizeString(strSearch);
   str=
     "SELECT * FROM "+strTableLabel
     +"\nWHERE "+strTableLabel_Id+" IN("
     +"\n  SELECT DISTINCT "+strIdxInt4Label_Id
     +"\n  FROM "+strIdxInt4Label+" AS "+GetTableAlias(0);

   // With one unit only bits 48-63 are set, so ORing in the lower 48 bits gives the top of the
   // range; two and three units leave 32 and 16 free bits the same way. For ア alone the range is
   // 0x30A2000000000000 to 0x30A2FFFFFFFFFFFF.
   if(strSearch.Length==1)
   {
    long code4,maxChar4,minChar4;
    code4=Get4gramCode(strSearch,0);
    maxChar4=Math.Max(code4,code4 | 0xffffffffffff);
    minChar4=Math.Min(code4,code4 | 0xffffffffffff);
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxInt4Label_Code+" BETWEEN '"+minChar4+"' AND '"+maxChar4+"'";
   }
   else if(strSearch.Length==2)
   {
    long code4,maxChar4,minChar4;
    code4=Get4gramCode(strSearch,0);
    maxChar4=Math.Max(code4,code4 | 0xffffffff);
    minChar4=Math.Min(code4,code4 | 0xffffffff);
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxInt4Label_Code+" BETWEEN '"+minChar4+"' AND '"+maxChar4+"'";
   }
   else if(strSearch.Length==3)
   {
    long code4,maxChar4,minChar4;
    code4=Get4gramCode(strSearch,0);
    maxChar4=Math.Max(code4,code4 | 0xffff);
    minChar4=Math.Min(code4,code4 | 0xffff);
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxInt4Label_Code+" BETWEEN '"+minChar4+"' AND '"+maxChar4+"'";
   }
   else
   {
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxInt4Label_Code+"='"+Get4gramCode(strSearch,0)+"'";
    // n+3<Length keeps every gram full; for length 6 the loop adds nothing and the tail gram
    // starts at 2.
    for(n=4;n+3<strSearch.Length;n+=4)
    {
     str
     +="\n  AND "+strIdxInt4Label_Id+" IN("
      +"\n    SELECT "+strIdxInt4Label_Id+" FROM "+strIdxInt4Label+" AS "+GetTableAlias(n)
      +"\n    WHERE "+GetTableAlias(n)+"."+strIdxInt4Label_Code+"='"+Get4gramCode(strSearch,n)+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxInt4Label_Id+"="+GetTableAlias(n)+"."+strIdxInt4Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxInt4Label_Position+"+"+n+")="+GetTableAlias(n)+"."+strIdxInt4Label_Position
      +")";
    }
    if(strSearch.Length%4!=0)
    {
     int n2=strSearch.Length-4;
     str
     +="\n  AND "+strIdxInt4Label_Id+" IN("
      +"\n    SELECT "+strIdxInt4Label_Id+" FROM "+strIdxInt4Label+" AS "+GetTableAlias(n2)
      +"\n    WHERE "+GetTableAlias(n2)+"."+strIdxInt4Label_Code+"='"+Get4gramCode(strSearch,n2)+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxInt4Label_Id+"="+GetTableAlias(n2)+"."+strIdxInt4Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxInt4Label_Position+"+"+n2+")="+GetTableAlias(n2)+"."+strIdxInt4Label_Position
      +")";
    }
   }   

   str+=");";

   return str;
  }

  /// <summary>
  /// Character-index counterpart of MakeInt4SqlCommand on the raw search: one to three characters
  /// become a LIKE prefix with [, % and _ bracketed, and four or more use exact 4-character grams
  /// with the same stride and tail rule.
  /// </summary>
  public string MakeChar4SqlCommand(string strSearch)
  {
   string[] strTable=mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
   string[] strIdxChar4=mSettings.GetTableNames(GramLocSettings.Tables.IndexChar4);
   if(strTable==null || strIdxChar4==null)
    return null;

   string strTableLabel             =String.Format("[{0}]",strTable[0]);
   string strTableLabel_Id          =String.Format("[{0}]",strTable[1]);

   string strIdxChar4Label          =String.Format("[{0}]",strIdxChar4[0]);
   string strIdxChar4Label_Code     =String.Format("[{0}]",strIdxChar4[1]);
   string strIdxChar4Label_Id       =String.Format("[{0}]",strIdxChar4[2]);
   string strIdxChar4Label_Position =String.Format("[{0}]",strIdxChar4[3]);

   string str,strChar4;
   int n;

   // make query-string `str'

   str=
     "SELECT * FROM "+strTableLabel
     +"\nWHERE "+strTableLabel_Id+" IN("
     +"\n  SELECT DISTINCT "+strIdxChar4Label_Id
     +"\n  FROM "+strIdxChar4Label+" AS "+GetTableAlias(0);

   if(strSearch.Length==1)
   {
    strChar4=strSearch.Substring(0,1).Replace("'","\n").Replace(@"\",@"\\").Replace("[","[[]").Replace("%","[%]").Replace("_","[_]");
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxChar4Label_Code+" LIKE '"+strChar4+"%'";
   }
   else if(strSearch.Length==2)
   {
    strChar4=strSearch.Substring(0,2).Replace("'","\n").Replace(@"\",@"\\").Replace("[","[[]").Replace("%","[%]").Replace("_","[_]");
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxChar4Label_Code+" LIKE '"+strChar4+"%'";
   }
   else if(strSearch.Length==3)
   {
    strChar4=strSearch.Substring(0,3).Replace("'","\n").Replace(@"\",@"\\").Replace("[","[[]").Replace("%","[%]").Replace("_","[_]");
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxChar4Label_Code+" LIKE '"+strChar4+"%'";
   }
   else
   {
    strChar4=strSearch.Substring(0,4).Replace("'","\n").Replace(@"\",@"\\");
    str+="\n  WHERE "+GetTableAlias(0)+"."+strIdxChar4Label_Code+"='"+strChar4+"'";
    for(n=4;n+3<strSearch.Length;n+=4)
    {
     strChar4=strSearch.Substring(n,4).Replace("'","\n").Replace(@"\",@"\\");
     str
     +="\n  AND "+strIdxChar4Label_Id+" IN("
      +"\n    SELECT DISTINCT "+strIdxChar4Label_Id+" FROM "+strIdxChar4Label+" AS "+GetTableAlias(n)
      +"\n    WHERE "+GetTableAlias(n)+"."+strIdxChar4Label_Code+"='"+strChar4+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxChar4Label_Id+"="+GetTableAlias(n)+"."+strIdxChar4Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxChar4Label_Position+"+"+n+")="+GetTableAlias(n)+"."+strIdxChar4Label_Position+")";
    }
    if(strSearch.Length%4!=0)
    {
     // For length 6, p is 2, so the tail gram overlaps the first one by two characters.
     int p=strSearch.Length-4;
     strChar4=strSearch.Substring(p,4).Replace("'","\n").Replace(@"\",@"\\");
     str
     +="\n  AND "+strIdxChar4Label_Id+" IN("
      +"\n    SELECT DISTINCT "+strIdxChar4Label_Id+" FROM "+strIdxChar4Label+" AS "+GetTableAlias(p)
      +"\n    WHERE "+GetTableAlias(p)+"."+strIdxChar4Label_Code+"='"+strChar4+"'"
      +"\n    AND "+GetTableAlias(0)+"."+strIdxChar4Label_Id+"="+GetTableAlias(p)+"."+strIdxChar4Label_Id
      +"\n    AND ("+GetTableAlias(0)+"."+strIdxChar4Label_Position+"+"+p+")="+GetTableAlias(p)+"."+strIdxChar4Label_Position+")";
    }
   }   

   str+=");";
   return str;
  }

  /// <summary>
  /// Uses no index: scans the data table's third named column for the search anywhere in its text,
  /// without normalization, and returns only distinct values of the second (ID) column rather than
  /// whole rows as the other builders do.
  /// </summary>
  public string MakeLikeSqlCommand(string strSearch)
  {
   string[] strTable=mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
   // Quotes are doubled and LIKE wildcards bracketed for a literal match; null passes through and
   // concatenates as nothing, producing LIKE '%%'.
   string strEscaped=(strSearch==null) ? strSearch : strSearch.Replace("'","''").Replace("[","[[]").Replace("%","[%]").Replace("_","[_]");
   return
     "SELECT DISTINCT ["+strTable[1]+"]"
     +"\nFROM ["+strTable[0]+"]"
     +"\nWHERE ["+strTable[2]+"] LIKE '%"+strEscaped+"%';";
  }
 }
}
