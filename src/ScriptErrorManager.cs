/*
 * Checks the game's .snr script files for errors and keeps the messages for display. On the first
 * start, Start copies the variable, label and macro tables from GlobalManager. ReadFile then
 * splits each file into lines, getErrorList walks them, and setErrorLists builds a text summary.
 * getErrorList checks declarations, array indices, label names, jump targets, command syntax,
 * \text blocks and if/else brace pairs, and calls GetIfparenthesis to step over each if body.
 * Every finding goes through PushErrorMessage into ErrorLists, keyed by message text with the file
 * path as the value.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Scriptからリストを作る
/// </summary>
public class ScriptErrorManager : MonoBehaviour
{

    /// <summary>
    /// 1行を保存しておく変数
    /// </summary>
    public string[] scriptLine;

    /// <summary>
    /// if内
    /// </summary>
    bool ifstart;
    //Permanの要素
    Dictionary<string, string> Permans;
    //Ingameの要素
    Dictionary<string, string> Ingames;
    //GlobalLabelの要素
    Dictionary<string, string> GlobalLabels;
    //LocalLabelの要素
    Dictionary<string, string> LocalLabels;

    //string型 " "用の保管用変数
    string splitLinefeedn = "\n";

    string splitHalfSpace = " ";

    /// <summary>
    /// Lines come from a split on \n, so files with CRLF endings keep a \r at the end of each line.
    /// The parsers split on this character to cut it off.
    /// </summary>
    string splitLinefeedr = "\r";

    string splitPreParenthesisHalf = "(";


    /// <summary>
    /// 現在読んでいるファイル名格納用変数
    /// </summary>
    public string nowReadFileName = string.Empty;


    /// <summary>
    /// Macro格納用変数
    /// </summary>
    Dictionary<string, int> MacroDictionary = new Dictionary<string, int>();



    public Dictionary<string, int> GlobalArrayAssosiatee = new Dictionary<string, int>();
    /// <summary>
    /// Maps each local array name to its declared size for the current file. It is filled from
    /// LOCAL lines that carry brackets and cleared at the start of each getErrorList call.
    /// </summary>
    public Dictionary<string, int> LocalArrayAssosiate = new Dictionary<string, int>();
    /// <summary>
    /// 1ファイルの読んでいるファイル名とエラーリストの辞書
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> ErrorListWord = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// 1ファイルのERRORリストのみを格納する辞書配列
    /// </summary>
    public Dictionary<string, string> ErrorLists = new Dictionary<string, string>();


    /// <summary>
    /// 変数の重複を防止する
    /// </summary>
    public List<string> checkvariable = new List<string>();
    /// <summary>
    /// ローカルラベルの重複を防止する
    /// </summary>
    public Dictionary<string, string> checkLocalLabel = new Dictionary<string, string>();
    /// <summary>
    /// グローバルラベルの重複を防止する
    /// </summary>
    public Dictionary<string, string> checkGlobalLabel = new Dictionary<string, string>();

    /// <summary>
    /// Holds a header plus one error message per line, rebuilt by setErrorLists.
    /// </summary>
    string errortext = string.Empty;

    /// <summary>
    /// The full scan runs only when StatusManager.isFirstStart is set. Otherwise Permans, Ingames
    /// and the label tables stay null and no file is scanned.
    /// </summary>
    void Start()
    {
        if (!CaltaDex.StatusManager.isFirstStart)
        {
            return;
        }

        // These tables must be loaded before ReadFile, because getErrorList looks up declared
        // values, array sizes, jump targets and registered commands in them.
        Permans = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllPermans();
        Ingames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
        GlobalLabels = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel();
        LocalLabels = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllLocalLabel();
        MacroDictionary = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllMacro();

        ReadFile();
        setErrorLists();
    }

    /// <summary>
    /// 解析済のスクリプトのLabelとエラーリストを消去する用
    /// </summary>
    public void ClearScript()
    {

        // Reloads only the label tables, then empties the global label set and the error list.
        // setErrorLists then rebuilds the summary from the emptied list; no file is scanned again
        // here.
        GlobalLabels = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel();
        LocalLabels = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllLocalLabel();

        checkGlobalLabel.Clear();
        ErrorLists.Clear();
        setErrorLists();
    }

    /// <summary>
    /// test
    /// </summary>
    /// <returns></returns>
    public string saveErrorList()
    {
        return null;
    }

    /// <summary>
    /// スクリプト一覧の呼び出し用
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> returnErrorList()
    {
        // Returns the live dictionary, not a copy, so later PushErrorMessage calls show up in what
        // the caller holds.
        return ErrorLists;
    }


    /// <summary>
    /// scriptディレクトリからScriptを取り出す
    /// </summary>
    void ReadFile()
    {
        //読み込むファイルの場所
        string[] Path = Directory.GetFiles(Application.streamingAssetsPath + "/scripts/", "*.snr");
        string allText = string.Empty;
        foreach (var one in Path)
        {
            FileInfo fi = new FileInfo(one);
            try
            {
                // Each file is decoded as UTF-8. Any exception raised while reading or scanning it
                // is caught below.
                using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
                {
                    // ReadToEnd consumes the whole stream, so the body runs once for a non-empty
                    // file. For an empty file Peek returns -1 and the body is skipped.
                    while (sr.Peek() > -1)
                    {
                        var Text = sr.ReadToEnd();
                        // Splitting on \n alone keeps any \r at line ends; later parsing removes
                        // it by splitting on \r.
                        scriptLine = Text.Split(splitLinefeedn[0]);
                        // Set before the scan, because the PushErrorMessage calls inside
                        // getErrorList use it as the file value.
                        nowReadFileName = one;
                        getErrorList(one);

                        // Each path maps to the ErrorLists object itself. That dictionary is not
                        // replaced inside this loop, so every entry refers to the same collection,
                        // which gathers messages from all files scanned so far.
                        ErrorListWord.Add(nowReadFileName, ErrorLists);
                    }
                }
            }
            catch (Exception e)
            {
                // The fallback text is appended to the local allText, and the loop goes on with
                // the next path. Messages already pushed for the failed file stay in ErrorLists.
                allText += SetDefaultText();

            }

        }
    }


    /// <summary>
    /// スクリプトファイル情報がなかったらこっち
    /// </summary>
    /// <returns></returns>
    string SetDefaultText()
    {
        return "no script\n";
    }


    /// <summary>
    /// エラーリストを実際にテキスト情報だけ抜き出した
    /// </summary>
    public void setErrorLists()
    {
        // GetALLError returns ErrorLists itself, so this assignment keeps the same dictionary.
        ErrorLists = GetALLError();
        errortext = "エラーリストの表示";
        foreach (KeyValuePair<string, string> error in ErrorLists)
        {
            // Only the message keys are listed; the file paths stored as values are left out.
            errortext += "\n" + error.Key;
        }

    }


    /// <summary>
    /// Walks scriptLine one line at a time. Declared names, local labels and local arrays are reset
    /// for each file, but checkGlobalLabel and the ifstart field carry over from earlier files.
    /// Lines inside if, else if and else bodies are stepped over through GetIfparenthesis, so no
    /// check below sees them. A continue skips the if/else tests for commands that need no further
    /// check.
    /// </summary>
    public void getErrorList(string _nowReadFileName)
    {
        //1ファイルずつの重複チェックだから一度クリアする
        checkvariable.Clear();
        checkLocalLabel.Clear();
        LocalArrayAssosiate.Clear();
        string[] Line;

        // True from the moment a \text has found its \endtext in the forward scan below until the
        // outer loop reaches that \endtext.
        bool serifu = false;

        string OpenFileString = _nowReadFileName;
        int linecount = 0;

        //最後まで見るだけなのでfor文でいい
        for (int i = 0; i < scriptLine.Length; i++)
        {
            // One-based line number used in messages; i stays zero-based for indexing scriptLine.
            linecount = i + 1;
            string nowViewLine = scriptLine[i];
            // Leading whitespace is removed so indented lines match the StartsWith tests. The
            // trailing \r stays.
            nowViewLine = nowViewLine.TrimStart();

            if (nowViewLine.StartsWith("LOCAL"))
            {
                // Example: "LOCAL $a[3]" becomes " $a[3]". Splitting on space gives an empty first
                // token, so Line[1] is "$a[3]" with its brackets, and names are compared in that
                // form.
                nowViewLine = nowViewLine.Replace("LOCAL", string.Empty);
                Line = nowViewLine.Split(splitLinefeedr[0]);
                Line = Line[0].Split(splitHalfSpace[0]);
                checkvariable.Add(Line[1].ToString());
                // The newest name is compared with every earlier entry; the last index is excluded
                // so the name does not match itself. Names from EXTERN lines sit in the same list,
                // so a LOCAL name equal to an earlier EXTERN name is also reported.
                string checkword = checkvariable.LastOrDefault();
                //local変数が重複
                int idx = 0;
                foreach (var checkwords in checkvariable)
                {
                    if (checkvariable.Count - 1 != idx)
                    {
                        if (checkwords == checkword)
                        {
                            //エラー文を作る
                            var word = "ローカル変数が重複しています" + checkword + "重複ファイル" + OpenFileString + " 行数:" + linecount;
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                    }
                    idx++;
                }

                // Example: " $a[3]" splits on '[' into " $a" and "3]". The key is trimmed to "$a",
                // and size 3 is stored. A later declaration of the same name overwrites the size.
                if (nowViewLine.Contains("]") && (nowViewLine.Contains("[")))
                {
                    //ローカル配列を取得
                    Line = nowViewLine.Split(splitLinefeedr[0]);

                    string splitArrey = "[";
                    Line = Line[0].Split(splitArrey[0]);
                    var key = Line[0];
                    var value = Line[1];
                    value = value.Replace("]", string.Empty);
                    //余計な空白が先頭にくることがあるので削除
                    key = key.TrimStart();

                    var sat = 0;

                    bool isNumerical = int.TryParse(value, out sat);

                    if (isNumerical)
                    {
                        LocalArrayAssosiate[key] = sat;
                    }
                    else
                    {
                        // This message carries no file or line text. Because PushErrorMessage
                        // drops equal messages, repeats of it collapse into a single entry.
                        var word = "配列の要素数が不正です";
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }
                }
            }

            //代入の前に[,]が付くから判定する
            if (nowViewLine.Contains("$") && (nowViewLine.Contains("[")) && (nowViewLine.Contains("]")) && (nowViewLine.Contains(" = ")))
            {

                // Lines with brackets and " = " reach this block. "$a[3] = 1" splits on '=' into
                // "$a[3] ", then on '[' into key "$a" and index text "3] ". With no bracket left of
                // '=' ("$x = $a[1]") the key is empty and matches no array.
                string splitEqual = "=";
                string splitArrey = "[";
                Line = nowViewLine.Split(splitLinefeedr[0]);
                Line = Line[0].Split(splitEqual[0]);
                string[] array = Line[0].Split(splitArrey[0]);
                string key = array.Length > 1 ? array[0] : string.Empty;
                string arreyNum = array.Length > 1 ? array[1] : string.Empty;
                arreyNum = arreyNum.Replace("]", string.Empty);
                int ArreyStatus = 0;
                int ArreyVariableStatus = 0;
                string status = string.Empty;
                // On a failed parse ArreyStatus is 0 and isNumerical is false. That case is
                // reported below as an invalid index rather than compared.
                bool isNumerical = int.TryParse(arreyNum, out ArreyStatus);

                // Local arrays are tried first, then Ingames, then Permans. A key found in none of
                // them, including the empty key, gets no check.
                if (LocalArrayAssosiate.ContainsKey(key))
                {
                    //存在したら先ほど取得したKeyの値が規定の値を超えてないか
                    if (isNumerical)
                    {
                        // Valid indices run from 0 to size-1, so both larger and equal indices are
                        // reported. With size 3, "$a[3]" and "$a[4]" are reported but "$a[2]" is
                        // not; negative indices pass.
                        if (LocalArrayAssosiate[key] < ArreyStatus)
                        {
                            var word = "配列外にアクセスしました" + "(" + key + "[" + ArreyStatus + "] " + "ファイル" + OpenFileString + " 行数:" + linecount;
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                        else if (LocalArrayAssosiate[key] == ArreyStatus)
                        {
                            var word = "配列外にアクセスしました" + "(" + key + "[" + ArreyStatus + "] " + "ファイル" + OpenFileString + " 行数:" + linecount;
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                    }
                    else
                    {
                        var word = "配列の要素数が不正です" + " ファイル" + OpenFileString + " 行数:" + linecount;
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }


                }
                else if (Ingames.ContainsKey(key))
                {
                    if (isNumerical)
                    {
                        // The stored Ingames value has '[' removed and is parsed as the size. If
                        // that parse fails, ArreyVariableStatus is 0 and every non-negative index
                        // is reported.
                        status = Ingames[key];
                        //配列の[を削除
                        status = status.Replace("[", string.Empty);
                        bool checknumflag = int.TryParse(status, out ArreyVariableStatus);

                        if (ArreyVariableStatus < ArreyStatus)
                        {
                            var word = "配列外にアクセスしました" + "(" + key + "[" + ArreyStatus + "] " + "ファイル" + OpenFileString + " 行数:" + linecount;
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                        else if (ArreyVariableStatus == ArreyStatus)
                        {
                            var word = "配列外にアクセスしました" + "(" + key + "[" + ArreyStatus + "] " + "ファイル" + OpenFileString + " 行数:" + linecount;
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                    }
                    else
                    {
                        var word = "配列の要素数が不正です" + " ファイル" + OpenFileString + " 行数:" + linecount;
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }
                }
                else if (Permans.ContainsKey(key))
                {
                    if (isNumerical)
                    {
                        // Same size rule as for Ingames, with the comparison operands written the
                        // other way round.
                        status = Permans[key];
                        //配列の[を削除
                        status = status.Replace("[", string.Empty);
                        bool checknumflag = int.TryParse(status, out ArreyVariableStatus);

                        //ArreyNumは配列要素数のステータス
                        if (ArreyStatus > ArreyVariableStatus)
                        {
                            var word = "配列外にアクセスしました" + "(" + key + "[" + ArreyStatus + "] " + "ファイル" + OpenFileString + " 行数:" + linecount;
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                        else if (ArreyStatus == ArreyVariableStatus)
                        {
                            var word = "配列外にアクセスしました" + "(" + key + "[" + ArreyStatus + "] " + "ファイル" + OpenFileString + " 行数:" + linecount;
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                    }
                    else
                    {
                        var word = "配列の要素数が不正です" + " ファイル" + OpenFileString + " 行数:" + linecount;
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }
                }
            }


            // Example: "EXTERN INGAME $x = 5" leaves " $x = 5", which splits into "", "$x", "="
            // and "5". The name goes into checkvariable, and when there are at least four tokens,
            // a fourth token that differs from Ingames["$x"] is reported.
            if (nowViewLine.StartsWith("EXTERN INGAME"))
            {
                nowViewLine = nowViewLine.Replace("EXTERN INGAME", string.Empty);
                Line = nowViewLine.Split(splitLinefeedr[0]);
                Line = Line[0].Split(splitHalfSpace[0]);
                checkvariable.Add(Line[1].ToString());
                string checkword = checkvariable.LastOrDefault();
                if (Line.Length > 3)
                {
                    if (checkword == Line[1])
                    {
                        if (Ingames[checkword] != Line[3])
                        {
                            string word = "EXTERN INGAME変数が重複しています" + "( " + checkword + " )" + (linecount) + "行 重複ファイル( " + OpenFileString + " )";
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                    }
                }
            }
            // Same parsing for PERMAN names, with the fourth token compared against the value
            // stored in Permans.
            if (nowViewLine.StartsWith("EXTERN PERMAN"))
            {
                nowViewLine = nowViewLine.Replace("EXTERN PERMAN", string.Empty);
                Line = nowViewLine.Split(splitLinefeedr[0]);
                Line = Line[0].Split(splitHalfSpace[0]);
                checkvariable.Add(Line[1].ToString());
                string checkword = checkvariable.LastOrDefault();
                if (Line.Length > 3)
                {
                    if (checkword == Line[1])
                    {
                        if (Permans[checkword] != Line[3])
                        {
                            var word = "EXTERN PERMAN変数が重複しています" + "( " + checkword + " )" + (linecount) + " 行 重複ファイル( " + OpenFileString + " )";
                            PushErrorMessage(word, nowReadFileName, string.Empty);
                        }
                    }
                }
            }


            // Example: ":@loop note" gives the first token ":@loop" and the name "@loop". Names
            // starting with @ are local and tracked per file. Others go to checkGlobalLabel, which
            // is not cleared between files, so a global label repeated in another file is
            // reported. nowViewLine now holds only the bare name, and the later tests in this pass
            // run on that name.
            if (nowViewLine.StartsWith(":"))
            {
                Line = nowViewLine.Split(splitLinefeedr[0]);
                Line = Line[0].Split(splitHalfSpace[0]);
                nowViewLine = Line[0].ToString();
                nowViewLine = nowViewLine.Replace(":", string.Empty);

                if (nowViewLine.StartsWith("@"))
                {
                    if (checkLocalLabel.ContainsKey(nowViewLine))
                    {
                        string word = "ローカルラベルが重複しています" + "( " + nowViewLine + " )" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }
                    else
                    {
                        checkLocalLabel.Add(nowViewLine, linecount.ToString());
                    }
                }
                else
                {
                    if (checkGlobalLabel.ContainsKey(nowViewLine))
                    {
                        string word = "グローバルラベルが重複しています" + "( " + nowViewLine + " )" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }
                    else
                    {
                        checkGlobalLabel.Add(nowViewLine, linecount.ToString());
                    }
                }
            }



            // \GOSUB must be tested before \GO because it also starts with \GO. A missing '(' and
            // a missing ')' are reported separately, so a line lacking both gets two messages.
            if (nowViewLine.StartsWith("\\GOSUB"))
            {
                if ((!nowViewLine.Contains("(")))
                {
                    string word = "命令文error\u3000：(がありません" + " " + nowViewLine + " " + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
                if ((!nowViewLine.Contains(")")))
                {
                    string word = "命令文error\u3000：)がありません" + nowViewLine + " " + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }



                // Without a '(' the target is empty and is reported as missing too. Targets are
                // looked up in the label sets from GlobalManager, not in those collected during
                // this scan, so a jump forward within the file is accepted.
                Line = nowViewLine.Split(splitLinefeedr[0]);
                //「(」半角
                Line = Line[0].Split(splitPreParenthesisHalf[0]);
                //\GOSUBの後の文字列を取り出し
                nowViewLine = Line.Length > 1 ? Line[1].ToString() : string.Empty;
                //末尾文字列「)」を消す
                nowViewLine = nowViewLine.Replace(")", string.Empty);
                //ローカルラベルでもグローバルラベルでもないとき
                if (LocalLabels.ContainsKey(nowViewLine)) { }
                else if (GlobalLabels.ContainsKey(nowViewLine)) { }
                else
                {
                    //ラベルが存在しないよエラー
                    string word = "\\GOSUB 指定されたラベルがありません" + "( " + nowViewLine + " )" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
            }
            else if (nowViewLine.StartsWith("\\GO"))
            {
                if ((!nowViewLine.Contains("(")))
                {
                    string word = "命令文error\u3000：(がありません" + " " + nowViewLine + " " + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
                if ((!nowViewLine.Contains(")")))
                {
                    string word = "命令文error\u3000：)がありません" + nowViewLine + " " + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }



                // Target extraction and lookup work as for \GOSUB; for example, "\GO(start)"
                // yields "start".
                Line = nowViewLine.Split(splitLinefeedr[0]);
                //「(」半角
                Line = Line[0].Split(splitPreParenthesisHalf[0]);
                //\GOの後の文字列を取り出し
                nowViewLine = Line.Length > 1 ? Line[1].ToString() : string.Empty;
                //末尾文字列「)」を消す
                nowViewLine = nowViewLine.Replace(")", string.Empty);
                //ローカルラベルでもグローバルラベルでもないとき
                if (LocalLabels.ContainsKey(nowViewLine)) { }
                else if (GlobalLabels.ContainsKey(nowViewLine)) { }
                else
                {
                    //ラベルが存在しないよエラー
                    string word = "\\GO 指定されたラベルがありません" + "( " + nowViewLine + " )" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
            }
            else if (nowViewLine.StartsWith("\\text") || nowViewLine.StartsWith("\\endtext"))
            {
                // Outside a block, a lone \endtext is an error, and \text starts a forward scan
                // for its \endtext. Inside a block, a line starting with \text is not checked
                // again, and only \endtext closes the block.
                if (!serifu)
                {
                    if (nowViewLine.StartsWith("\\endtext"))
                    {
                        string word = "命令文error\u3000：\\textがありません" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                        serifu = false;
                    }
                    else
                    {
                        //要素数-1を超えないように
                        for (int j = 1; j + i < scriptLine.Length; j++)
                        {
                            // The scan uses Contains, so these words anywhere in a later line
                            // count. Finding \endtext ends the scan by pushing j past the end. A
                            // further \text is reported first and the scan goes on. A last line
                            // holding neither word is reported as a missing \endtext. When \text
                            // sits on the last line, the loop body never runs and nothing is
                            // reported. The scanned lines are still visited by the outer loop.
                            if (scriptLine[j + i].Contains("\\endtext"))
                            {
                                serifu = true;
                                j = scriptLine.Length;
                            }
                            else if (scriptLine[j + i].Contains("\\text"))
                            {
                                //\\endtextがあるよ\\textがあるならエラー
                                string word = "命令文error\u3000：\\textと\\endtextの対応が不正です" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                                PushErrorMessage(word, nowReadFileName, string.Empty);
                                serifu = true;
                            }
                            else if (j + i == scriptLine.Length - 1)
                            {
                                string word = "命令文error\u3000：\\endtextがありません" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                                PushErrorMessage(word, nowReadFileName, string.Empty);
                                serifu = true;
                            }
                        }
                    }
                }
                else
                {
                    if (serifu)
                    {
                        if (nowViewLine.StartsWith("\\endtext"))
                        {
                            serifu = false;
                        }
                    }
                }
            }
            else if (nowViewLine.StartsWith("\\RETURN"))
            {
                // Listed commands need no check. The continue also skips the if/else tests at the
                // end of the loop body for this line.
                continue;
            }
            else if (nowViewLine.StartsWith("\\MACRO"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\VO_"))
            {
                // Audio subcommands are recognised but have no checks. They fall through to the
                // if/else tests, which a line starting with a backslash cannot match.
                if (nowViewLine.StartsWith("\\VO_PLAY"))
                {

                }
                else if (nowViewLine.StartsWith("\\VO_STOP"))
                {

                }
                else if (nowViewLine.StartsWith("\\VO_VOLUME"))
                {

                }
                else if (nowViewLine.StartsWith("\\VO_WAIT"))
                {

                }
                else if (nowViewLine.StartsWith("\\VO_EFFECT"))
                {

                }
                else
                {

                }

            }
            else if (nowViewLine.StartsWith("\\BGM_"))
            {
                if (nowViewLine.StartsWith("\\BGM_PLAY"))
                {

                }
                else if (nowViewLine.StartsWith("\\BGM_STOP"))
                {

                }
                else if (nowViewLine.StartsWith("\\BGM_PAUSE"))
                {

                }
                else if (nowViewLine.StartsWith("\\BGM_VOLUME"))
                {

                }
                else
                {

                }

            }
            else if (nowViewLine.StartsWith("\\SE_"))
            {
                if (nowViewLine.StartsWith("\\SE_PLAY"))
                {

                }
                else if (nowViewLine.StartsWith("\\SE_STOP"))
                {

                }
                else if (nowViewLine.StartsWith("\\SE_VOLUME"))
                {

                }
                else if (nowViewLine.StartsWith("\\SE_WAIT"))
                {

                }
                else if (nowViewLine.StartsWith("\\SE_EFFECT"))
                {

                }
                else
                {

                }

            }
            else if (nowViewLine.StartsWith("\\ENV_"))
            {
                if (nowViewLine.StartsWith("\\ENV_PLAY"))
                {

                }
                else if (nowViewLine.StartsWith("\\ENV_STOP"))
                {

                }
                else if (nowViewLine.StartsWith("\\ENV_VOLUME"))
                {

                }
                else if (nowViewLine.StartsWith("\\ENV_EFFECT"))
                {

                }
                else if (nowViewLine.StartsWith("\\ENV_AUTO"))
                {

                }
                else
                {

                }

            }
            else if (nowViewLine.StartsWith("\\WAIT"))
            {
                // \WAIT_ACT and plain \WAIT are told apart, but neither is checked.
                if (nowViewLine.StartsWith("\\WAIT_ACT"))
                {

                }
                else if (nowViewLine.StartsWith("\\WAIT"))
                {

                }

            }
            else if (nowViewLine.StartsWith("\\MENUEND"))
            {
                // \MENUEND is tested before \MENU for the same reason that \BGV_WAIT and \BGV_STOP
                // come before \BGV and \NOTICE_ACT before \NOTICE: each shorter name is a prefix
                // of the longer one.
                continue;
            }
            else if (nowViewLine.StartsWith("\\MENU"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\BGV_WAIT"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\BGV_STOP"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\BGV"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\MOVIE"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\DIALOG"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\NOTICE_ACT"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\NOTICE"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\POS"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\CG"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\DISP"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\CLEAR"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\QUAKE"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\FILTER"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\RPSET"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\RPEND"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\FUNC"))
            {
                continue;
            }
            else if (nowViewLine.StartsWith("\\JUMPTOTITLE"))
            {

                continue;
            }
            else if (nowViewLine.StartsWith("\\GetReplayMode()"))
            {
                continue;
            }

            else if (nowViewLine.StartsWith("\\"))
            {
                // Any other backslash line must have both parentheses and must name a command
                // registered in MacroDictionary. Lines containing MACRO anywhere are exempt.
                // Example: "\SETITEM(3)" gives the name "SETITEM".
                string word = string.Empty;
                if (!nowViewLine.Contains("MACRO"))
                {
                    if ((!nowViewLine.Contains("(")))
                    {
                        word = "命令文error\u3000：(がありません" + " " + nowViewLine + " " + (linecount) + "行 ファイル( " + OpenFileString + " )";
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }
                    if ((!nowViewLine.Contains(")")))
                    {
                        word = "命令文error\u3000：)がありません" + nowViewLine + " " + (linecount) + "行 ファイル( " + OpenFileString + " )";
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }



                    string splitOpenParenthesis = "(";//ひらかっこ
                    Line = nowViewLine.Split(splitOpenParenthesis[0]);

                    // Replace removes every backslash in the part before '(', not only the leading
                    // one. A registered name skips the rest of this pass through continue.
                    string OpenLine = Line[0].Replace("\\", string.Empty);
                    if (MacroDictionary.ContainsKey(OpenLine))
                    {
                        continue;
                    }
                    else
                    {
                        word = "命令文error\u3000：命令の登録がありません" + nowViewLine + " " + (linecount) + "行 ファイル( " + OpenFileString + " )";
                        PushErrorMessage(word, nowReadFileName, string.Empty);
                    }
                }
            }

            // Lines inside an if body never reach here, because the index jumps past them.
            if (nowViewLine.StartsWith("if"))
            {
                if (nowViewLine.Contains(" = "))
                {
                    string word = "if構文エラー: if内に = は指定できません" + "　" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);

                }

                // When ifstart is still set, the previous if or else if was followed by a line
                // containing "else", and this if is reported. Its body is stepped over either way.
                if (!ifstart)
                {
                    // GetIfparenthesis returns how many lines the statement spans, counting its
                    // own line. Adding that minus 1 leaves i on the closing-brace line, and the
                    // loop's i++ moves to the line after it. Example: an if at i=10 that spans 3
                    // lines sets i to 12.
                    i += GetIfparenthesis(nowViewLine, i, OpenFileString) - 1;
                }
                else
                {
                    string word = "if構文エラー: 対応するifがありません" + "　" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    i += GetIfparenthesis(nowViewLine, i, OpenFileString) - 1;
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
                // Reading scriptLine[i + 1] needs a line after the closing brace, so it is read
                // only when such a line exists.
                ifstart = true;
                //ifが終わったタイミングで次がelseがついているかを判定
                if (i + 1 < scriptLine.Length && scriptLine[i + 1].Contains("else"))
                {
                    // The check uses Contains on the raw line, so "else" anywhere in that line
                    // counts. Because ifstart is a field, its last value carries into the next
                    // file.
                    ifstart = true;
                }
                else
                {
                    ifstart = false;
                }
            }
            else if (nowViewLine.StartsWith("else if"))
            {
                // An else if line also starts with "else", so this branch has to come before the
                // plain else test. It is accepted only when ifstart is set.
                if (nowViewLine.Contains(" = "))
                {
                    string word = "else if構文エラー: if内に = は指定できません" + "　" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }

                if (ifstart)
                {
                    i += GetIfparenthesis(nowViewLine, i, OpenFileString) - 1;
                }
                else
                {
                    string word = "else if構文エラー: 対応するifがありません" + "　" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    i += GetIfparenthesis(nowViewLine, i, OpenFileString) - 1;
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
                //ifが終わったタイミングで次がelseがついているかを判定
                if (i + 1 < scriptLine.Length && scriptLine[i + 1].Contains("else"))
                {
                    ifstart = true;
                }
                else
                {
                    ifstart = false;
                }
            }
            else if (nowViewLine.StartsWith("else"))
            {
                if (nowViewLine.Contains(" = "))
                {
                    string word = "else構文エラー: if内に = は指定できません" + "　" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
                // An else is accepted only when ifstart is set; its body is stepped over the same
                // way as an if body.
                if (ifstart)
                {
                    i += GetIfparenthesis(nowViewLine, i, OpenFileString) - 1;
                }
                else
                {
                    string word = "else構文エラー: 対応するifがありません" + "　" + (linecount) + "行 ファイル( " + OpenFileString + " )";
                    i += GetIfparenthesis(nowViewLine, i, OpenFileString) - 1;
                    PushErrorMessage(word, nowReadFileName, string.Empty);
                }
                //elseの時点でifが付いているかは違うので無条件でfalse
                ifstart = false;
            }
        }
    }


    /// <summary>
    /// if文の終了行数を取得する
    /// </summary>
    /// <returns></returns>
    int GetIfparenthesis(string _word, int _nowViewLine, string _filename)
    {

        // _nowViewLine is the zero-based index of the if line. Counting starts on that line, so a
        // brace on the same line and braces on later lines count alike.
        string nowViewLine = _word;
        int linecount = _nowViewLine;
        string openFileString = _filename;
        string[] Line;

        Line = nowViewLine.Split(splitLinefeedn[0]);
        Line = Line[0].Split(splitLinefeedr[0]);

        int leftbraceNum = 0;
        int rightbraceNum = 0;
        int allnum = 0;
        bool checkFlag = false;

        string wordtext = string.Empty;
        Dictionary<string, string> words = new Dictionary<string, string>();


        // Counts braces line by line until at least one '{' has been seen and the '}' count reaches
        // it. Example: "if (x) {", one body line, "}" gives 1/0, 1/0, 1/1, so 3 is returned.
        while (checkFlag == false)
        {
            wordtext = string.Empty;


            //重複チェックしたあとの最後の行数を取得する
            //+allnumで一つずつ加算していく
            int i = linecount + allnum;
            // Past the end of the file the missing brace is reported and wordtext becomes "}".
            // That "}" is counted as a closing brace, so the totals can still meet.
            if (scriptLine.Length > i)
            {
                wordtext = scriptLine[i];
            }
            else
            {
                string word = "if構文エラー: }がありません　" + (_nowViewLine + 1) + "行 ファイル( " + openFileString + " )";
                wordtext = "}";
                PushErrorMessage(word, nowReadFileName, (_nowViewLine + 1).ToString());
            }

            //線形空白数
            int topspcace = CountTopSpaces(wordtext);

            int leftbrackets = CountChar(wordtext, '{');
            leftbraceNum += leftbrackets;

            // On the first line, if it has no '{', the next line is looked at, and a missing { is
            // reported when that line has none either. Setting wordtext to "{" here changes
            // neither count, since it holds no '}' and leftbraceNum was already added.
            if (allnum == 0 && leftbraceNum == 0)
            {
                string word = scriptLine[linecount + 1];
                if (CountChar(word, '{') == 0)
                {
                    string errorWord = "if構文エラー: {がありません　" + (_nowViewLine + 1) + "行 ファイル( " + openFileString + " )";
                    wordtext = "{";
                    PushErrorMessage(errorWord, nowReadFileName, (_nowViewLine + 1).ToString());
                }

            }

            int rightbrackets = CountChar(wordtext, '}');
            rightbraceNum += rightbrackets;
            allnum += 1;


            // The loop cannot end before some '{' has been counted, so lines before the first
            // opening brace are included in the returned count.
            if (leftbraceNum > 0)
            {
                if (leftbraceNum <= rightbraceNum)
                {
                    checkFlag = true;
                }
            }
        }

        // At least 1, since one pass always runs.
        return allnum;

    }

    /// <summary>
    /// 引数のchar数を帰ってくる
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static int CountChar(string s, char c)
    {
        // Example: "a{{b" with '{' gives 4 - 2 = 2.
        return s.Length - s.Replace(c.ToString(), string.Empty).Length;
    }
    /// <summary>
    /// 先頭の空白要素数を取得　
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static int CountTopSpaces(string s)
    {
        // Counts only ' ' characters, so a tab ends the count. Example: "  x" gives 2, and an
        // empty string gives 0.
        var _line = s;
        int topspace = 0;
        for (int i = 0; i < _line.Length; i++)
        {
            if (_line[i] == ' ')
            {
                topspace += 1;
            }
            else
            {
                break;
            }
        }
        return topspace;
    }



    /// <summary>
    /// Reports a missing voice file for a given voice number. The name, body and face arguments
    /// play no part in the check.
    /// </summary>
    void existingNameAndVoice(string _name, string _body, string _face, string _voicenum)
    {
        string r_name = _name;
        string r_voicenum = _voicenum;
        string checkFile = string.Empty;

        string checkFilePas = "/CaltaDex/StreamingAssets/voices/";
        string checkFileExp = ".mp3";

        if (r_name != string.Empty)
        {
        }

        //voicenumが書いてあるなら優先とする
        if (r_voicenum != string.Empty)
        {
            // Voice number "001" gives Application.dataPath +
            // "/CaltaDex/StreamingAssets/voices/001.mp3".
            checkFile = Application.dataPath + checkFilePas + r_voicenum + checkFileExp;
            // Example: voice number "001" is looked up under Application.dataPath as described. An
            // empty voice number skips the check entirely.
            if (!File.Exists(checkFile))
            {
                string word = checkFile + "'" + "は" + "存在しません";
                PushErrorMessage(word, nowReadFileName, string.Empty);
            }
        }
        else
        {
        }
    }



    /// <summary>
    /// _filnameはシーン名ファイル名
    /// </summary>
    /// <param name="_ErrorMessage"></param>
    /// <param name="_filnename"></param>
    /// <param name="_num"></param>
    public void PushErrorMessage(string _ErrorMessage, string _filnename, string _num)
    {
        // The message text is the key, so an identical message is stored once and keeps the first
        // file. Most messages include line and file text, which keeps them distinct.
        string r_filename = _filnename;
        string r_ErrorMessage = _ErrorMessage;
        if (!ErrorLists.ContainsKey(r_ErrorMessage))
        {
            ErrorLists[r_ErrorMessage] = r_filename;
        }
    }

    /// <summary>
    /// 辞書xを帰してくれる
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> GetALLError()
    {
        // Returns the live ErrorLists, the same object that setErrorLists assigns back to the
        // field.
        return ErrorLists;
    }

}
