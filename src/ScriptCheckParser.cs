/*
 * Walks a scenario script from a label and reports whether its path reaches SCENE_START before
 * JUMPGUILD. CheckScriptParser loads the file the global label maps to, packed in scripts.bin or
 * plain under streamingAssets/scripts. SplitScript keeps one entry per source line, blanking all
 * but labels, flow commands, variable lines, if/else lines and braces. AnalysisScriptLine walks
 * from the label, following GO, GOSUB and RETURN, entering or skipping if blocks, and buffering $
 * changes and SETDUNGEON lines; at JUMPGUILD it applies the buffers. The buffers, return stacks
 * and if state are fields that CheckScriptParser does not clear.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using CaltaDex.System;

/// <summary>
/// シナリオシーンでスクリプトを解析して実行する
///
/// GoSubは呼び出し元のファイルと行を保持していて
/// Returnで呼び出した地点に戻るという形で作っています
/// </summary>
public class ScriptCheckParser
{
    /// <summary>
    /// GlobalManager singleton, the source of the global label map, the script file list and the
    /// in-game variable values read and written here.
    /// </summary>
    private GlobalManager globalManager;
    private string[] scriptAllFileName;
    /// <summary>
    /// Raw lines of the loaded file split on '\n'; they may still end in '\r', which SplitScript
    /// removes.
    /// </summary>
    private string[] scriptLine;
    /// <summary>
    /// Index into analysisScriptline of the line being walked; label positions are valid values
    /// because SplitScript keeps one entry per raw line.
    /// </summary>
    private int nowActiveLine;

    //IFコマンドのフラグ
    private bool ifFastenFlag;
    /// <summary>
    /// Number of entered if/else blocks whose closing } has not been passed; ifFastenFlag is set
    /// whenever it rises and cleared when it falls back to exactly 0.
    /// </summary>
    private int ifFastenCount;
    /// <summary>
    /// Set by any if or else if line and not reset in this class; a plain else raises ifFastenCount
    /// only while both are false.
    /// </summary>
    private bool ifFlag;
    private bool elseIfFlag;

    // スクリプトファイルのリスト
    private List<PackInfo> packInfoList = new List<PackInfo>();

    /// <summary>
    /// スクリプト架空使用配列のコンストラクタ
    /// </summary>
    public ScriptCheckParser()
    {
        // When scripts.bin exists, scripts.idx is decrypted into packInfoList; if the index file
        // is absent, the list stays empty and GetScriptFile loads nothing.
        globalManager = SingletonMonoBehaviour<GlobalManager>.Instance;
        if (CheckScriptBinFile())
        {
            DataEncrypt dataEncryptTool = new DataEncrypt();
            //ヘッダーアーカイブ宣言
            string packInfoFilePath = UnityEngine.Application.streamingAssetsPath + "/scripts.idx";
            if (File.Exists(packInfoFilePath))
            {
                //ヘッダー情報ファイルの復号化
                dataEncryptTool.DecryptPackInfo(packInfoFilePath, out packInfoList);
            }
        }
    }

    /// <summary>分岐先が確定したので、指定したスクリプトファイル内を解析&実行をする</summary>
    public bool CheckScriptParser(string labelName)
    {
        // An empty file name makes ReadFile resolve labelName through the global label map; if the
        // label is not global, nothing new is loaded, and on a fresh instance the empty line list
        // makes the result false.
        scriptAllFileName = globalManager.GetAllScriptFile();
        ReadFile(string.Empty, labelName);
        if (AnalysisScriptLine())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// スクリプト暗号化済みフォルダがあるか確認する
    /// </summary>
    /// <returns>
    /// True  = あった
    /// False = なかった
    /// </returns>
    private bool CheckScriptBinFile()
    {
        // パスに当たるフルパスを作る
        string filePath = UnityEngine.Application.streamingAssetsPath
            + "/scripts.bin";
        // Both the constructor and every ReadFile call check this file, so packed or plain loading
        // is chosen on each call.
        if (File.Exists(filePath))
        {
            return true;
        }
        return false;
    }

    /// <summary>スクリプトファイルの取得</summary>
    private void GetScriptFile(string fileName)
    {
        // Takes the first index entry whose name contains the script path; with no match,
        // scriptLine and the parsed lines keep their previous contents.
        PackInfo packInfo = packInfoList.Find(x => x.fileName.Contains(fileName));

        if (packInfo == null)
        {
            return;
        }

        string filePath = UnityEngine.Application.streamingAssetsPath
            + "/scripts.bin";
        string data;
        DataEncrypt dataEncryptTool = new DataEncrypt();
        // index and size select this script's slice of scripts.bin.
        dataEncryptTool.DecryptBinFile(filePath, packInfo.index, packInfo.size, out data);
        //改行で分割する
        scriptLine = data.Split(splitLinefeedn[0]);

        // 改行文字で分けられている台詞を配列にする
        SplitScript();
        data = null;
    }

    // 改行コード
    private string splitLinefeedn = "\n";
    /// <summary>
    /// These split strings are single characters, used through [0] as char separators.
    /// </summary>
    private string splitLinefeedr = "\r";
    private string splitHalfSpace = " ";
    private string splitPreParenthesis = "[";
    private string splitTilda = "~";
    private string splitSlash = "/";

    /// <summary>
    /// スクリプト実行処理をし実行中の行数を管理する
    /// </summary>
    /// <param name="scriptName">
    /// スクリプトのフルパスと拡張子
    /// "C://Script/Sample0000.ks"
    /// </param>
    /// <param name="labelName">
    /// スクリプト内のセクションを表す文字列
    /// </param>
    private void ReadFile(string scriptName, string labelName)
    {
        string scriptPath = string.Empty;
        //ラベル名の`:`を省く
        if (labelName.Contains(":"))
        {
            // Every ':' is removed, so ":start" and "start" name the same label; Label keys are
            // stored without ':' as well.
            labelName = labelName.Replace(":", string.Empty);
        }

        if (scriptName == string.Empty)
        {
            // Globalラベルになったらラベル記入
            if (globalManager.GetAllGlobalLabel().ContainsKey(labelName))
            {
                scriptPath = globalManager.GetAllGlobalLabel()[labelName];
            }
            else
            {
                // For an unknown global label nothing is loaded and nowActiveLine is left
                // unchanged.
                return;
            }
        }
        else
        {
            scriptPath = scriptName;
        }

        // Recorded before loading so a later GOSUB can push this file as its return target; RETURN
        // reloads it by this same string.
        nowFileName = scriptPath;

        if (CheckScriptBinFile())
        {
            GetScriptFile(scriptPath);
        }
        else
        {
            string[] line = scriptPath.Split(splitSlash[0]);
            string fileName = line[line.Length - 1];

            FileInfo fi = new FileInfo(UnityEngine.Application.streamingAssetsPath + "/scripts/" + fileName);

            using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                // ReadToEnd consumes the stream, so the body runs once for a non-empty file and
                // not at all for an empty one, which leaves earlier parsed lines in place.
                while (sr.Peek() > -1)
                {
                    string data = sr.ReadToEnd();
                    //改行で分割する
                    scriptLine = data.Split(splitLinefeedn[0]);

                    // 改行文字で分けられている台詞を配列にする
                    SplitScript();
                }
            }
        }
        if (labelName != string.Empty)
        {
            // The label must exist in the file just loaded or the indexer throws; an empty label
            // leaves nowActiveLine for the caller to set, as RETURN does.
            nowActiveLine = Label[labelName];
        }
    }

    /// <summary>
    /// Parsed lines aligned by index with the raw lines: kept commands as text, everything else as
    /// empty strings.
    /// </summary>
    private List<string> analysisScriptline = new List<string>();
    /// <summary>
    /// Maps a local label name without ':' to its line index in the current file; rebuilt by each
    /// SplitScript.
    /// </summary>
    private Dictionary<string, int> Label = new Dictionary<string, int>();
    private string nowFileName = string.Empty;
    /// <summary>
    /// Parallel stacks that GOSUB pushes together and RETURN pops together, so they always have the
    /// same length.
    /// </summary>
    private List<string> returnScriptFileName = new List<string>();
    private List<int> returnScriptLineNum = new List<int>();
    /// <summary>
    /// Buffered $ variable values as text, keyed with the '$'; written to GlobalManager only at
    /// JUMPGUILD and never cleared here.
    /// </summary>
    private Dictionary<string, string> oneTimeVariableDic = new Dictionary<string, string>();
    /// <summary>
    /// Buffered SETDUNGEON lines in the order reached; they are run at JUMPGUILD.
    /// </summary>
    private List<string> oneTimeMethodDic = new List<string>();

    /// <summary>
    /// GameOrderの解析
    /// </summary>
    private void SplitScript()
    {
        bool chendLabel = false;
        // Both collections are rebuilt from scratch, so only one file's lines and labels are held
        // at a time.
        analysisScriptline.Clear();
        Label.Clear();
        for (int i = 0; i < scriptLine.Length; i++)
        {
            string line = scriptLine[i];

            // Every branch below adds exactly one entry per raw line, which keeps label indexes
            // and nowActiveLine valid as indexes into analysisScriptline.
            if (line == string.Empty)
            {
                // 何もない行だったら
                analysisScriptline.Add(string.Empty);
            }
            else if (line.StartsWith("\n"))
            {
                // 改行のみだったら
                analysisScriptline.Add(string.Empty);
            }
            else if (line.StartsWith("\r"))
            {
                // 改行のみだったら
                analysisScriptline.Add(string.Empty);
            }
            else if (line.StartsWith("//"))
            {
                // コメントの場合には処理をしないように対応
                analysisScriptline.Add(string.Empty);
            }
            else if (line.StartsWith("/*"))
            {
                chendLabel = true;
                analysisScriptline.Add(string.Empty);
            }
            else if (line.Contains("*/"))
            {
                chendLabel = false;
                analysisScriptline.Add(string.Empty);
            }
            else if (chendLabel)
            {
                analysisScriptline.Add(string.Empty);
            }
            else
            {
                string x2 = "(";
                char[] chArry2 = x2.ToCharArray();
                //スクリプト１行の開始にタブが挿入しているので削除する
                if (line.StartsWith("\t"))
                {
                    // When a line starts with a tab, all tabs in it are removed, not only the
                    // leading ones.
                    line = line.Replace("\t", string.Empty);
                }

                //ガリが入っているならスクリプト行列から削除
                if (line.Contains(splitLinefeedr))
                {
                    // Strips the '\r' that CRLF line endings leave after splitting on '\n'.
                    line = line.Replace(splitLinefeedr, string.Empty);
                }

                //"("で分割してコマンド部分を独自に分割する
                string[] splitLine = line.Split(chArry2[0]);
                //labelの場合
                if (splitLine[0].StartsWith(":"))
                {
                    //ユーザーが定義したLabel名
                    //:saveData
                    CreateLocalLabel(splitLine[0], i);
                }
                //SCENE_STARTコマンドだったら
                else if (splitLine[0].StartsWith("\\SCENE_START"))
                {
                    // Only the text before the first '(' is tested, so a command is recognized by
                    // its prefix while the full line is stored.
                    analysisScriptline.Add(line);
                }
                //JUMPGUILDコマンドだったら
                else if (splitLine[0].StartsWith("\\JUMPGUILD"))
                {
                    analysisScriptline.Add(line);
                }
                //SETDUNGEONコマンドだったら
                else if (splitLine[0].StartsWith("\\SETDUNGEON"))
                {
                    analysisScriptline.Add(line);
                }
                //\goコマンドだったら
                else if (splitLine[0].StartsWith("\\GO"))
                {
                    // This prefix also matches \GOSUB lines, so they are kept here with the same
                    // result as the GOSUB branch.
                    analysisScriptline.Add(line);
                }
                //\gosubコマンドだったら
                else if (splitLine[0].StartsWith("\\GOSUB"))
                {
                    analysisScriptline.Add(line);
                }
                //\returnコマンドだったら
                else if (splitLine[0].StartsWith("\\RETURN"))
                {
                    analysisScriptline.Add(line);
                }
                //変数計算だったら
                else if (splitLine[0].StartsWith("$"))
                {
                    analysisScriptline.Add(line);
                }
                //ifだったら
                else if (splitLine[0].StartsWith("if") || splitLine[0].StartsWith("else if") || splitLine[0].StartsWith("else"))
                {
                    // StartsWith("else") alone already covers "else if".
                    analysisScriptline.Add(line);
                }
                else if (splitLine[0].Contains("{"))
                {
                    //"{"だったら
                    analysisScriptline.Add(line);
                }
                else if (splitLine[0].Contains("}"))
                {
                    //"}"だったら
                    analysisScriptline.Add(line);
                }
                else
                {
                    //それ以外だったら
                    analysisScriptline.Add(string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// ラベル文字列に対しLabelListに辞書追加
    /// </summary>
    private void CreateLocalLabel(string scriptLine, int num)
    {
        if (scriptLine.StartsWith(":"))
        {
            //":"の文字を削除
            string parseLine = scriptLine.Replace(":", string.Empty);

            //ガリが入っていたら削除
            parseLine = parseLine.Replace(splitLinefeedr, string.Empty);

            //指定したラベルが当たる文字列と場所を追加
            Label.Add(parseLine, num);
            analysisScriptline.Add(":" + parseLine);
        }

        else if (scriptLine.Contains("GOSUB"))
        {
            //":"の文字を削除
            string parseLine = scriptLine.Replace(":", string.Empty);

            //ガリが入っていたら削除
            parseLine = parseLine.Replace(splitLinefeedr, string.Empty);

            //指定したラベルが当たる文字列と場所を追加
            Label.Add(parseLine, num);
            analysisScriptline.Add(":" + parseLine);
        }
    }

    /// <summary>
    /// 流しているスクリプトのコマンド解析
    /// </summary>
    private bool AnalysisScriptLine()
    {
        bool checkFlag = false;
        bool breakFlag = false;
        // An empty list means no file was loaded, so the walk does not start.
        if (analysisScriptline.Count == 0)
        {
            return false;
        }

        // The loop has no end-of-list stop, so the path from the label must reach SCENE_START or
        // JUMPGUILD, or indexing past the last line throws.
        while (true)
        {
            string nowViewLine = analysisScriptline[nowActiveLine];

            //スクリプト１行の開始にタブが挿入しているので削除する
            if (nowViewLine.StartsWith("\t"))
            {
                nowViewLine = nowViewLine.Replace("\t", string.Empty);
            }

            // The \GO prefix also matches \GOSUB; GoMethodAnalysis tells the two apart.
            if (nowViewLine.StartsWith("\\GO") || nowViewLine.StartsWith("\\GOSUB"))
            {
                //goとgosubコマンドの分岐
                GoMethodAnalysis(nowViewLine);
            }
            else if (nowViewLine.StartsWith("\\RETURN"))
            {
                //returnコマンドの分岐
                ReturnMethodAnalysis();
            }
            else if (nowViewLine.StartsWith("if") || nowViewLine.StartsWith("else if") || nowViewLine.StartsWith("else"))
            {
                //ifからの分岐
                IfStatementAnalysis(nowViewLine);
            }
            else if (nowViewLine.StartsWith("\\SCENE_START"))
            {
                //シーン開始コマンドに到達したら解析を終える
                checkFlag = true;
                breakFlag = true;
            }
            else if (nowViewLine.StartsWith("\\JUMPGUILD"))
            {
                // Buffered variables are applied before the buffered SETDUNGEON lines run.
                SetVariableCalculation();
                SetMethodCalculation();
                checkFlag = false;
                breakFlag = true;
            }
            else if (nowViewLine.StartsWith("\\SETDUNGEON"))
            {
                // SETDUNGEON is only recorded here and is not run until JUMPGUILD.
                oneTimeMethodDic.Add(nowViewLine);
            }
            else if (nowViewLine.StartsWith("$"))
            {
                //変数値計算
                VariableCalculationAnalysis(nowViewLine);
            }
            else if (ifFastenFlag && nowViewLine.Contains("}"))
            {
                //ifの分岐のが終わっていたら
                ifFastenCount--;
                // Each } lowers the open-block count, but only while ifFastenFlag is set;
                // otherwise braces are passed over.
                if (ifFastenCount == 0)
                {
                    ifFastenFlag = false;
                }
            }

            if (breakFlag)
            {
                break;
            }

            // Handlers that jump leave nowActiveLine on the label, the saved GOSUB line or the
            // closing brace, and this increment moves on to the line after it.
            nowActiveLine++;
        }

        if (checkFlag)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>\goコマンドの処理</summary>
    private void GoMethodAnalysis(string nowViewLine)
    {
        string x2 = "(";
        char[] chArry2 = x2.ToCharArray();
        //"("で分割してコマンド部分を独自に分割する
        string[] splitLine = nowViewLine.Split(chArry2[0]);
        // Example: for \GOSUB("sub1") the text after '(' is "sub1"), and removing ')' and the
        // quotes leaves sub1.
        string parseLine = splitLine[1].Replace(")", string.Empty);
        parseLine = parseLine.Replace("\"", string.Empty);
        //gosub処理
        if (nowViewLine.StartsWith("\\GOSUB"))
        {
            // The current file and this GOSUB line are pushed before jumping, so RETURN resumes
            // after this line.
            returnScriptFileName.Add(nowFileName);
            returnScriptLineNum.Add(nowActiveLine);

            // Globalラベルになったらラベル記入
            Dictionary<string, string> dictionaryGlobalLabel = globalManager.GetAllGlobalLabel();

            //Globalラベルになったら
            if (dictionaryGlobalLabel.ContainsKey(parseLine))
            {
                // A global label reloads the file it maps to, and ReadFile moves to the label
                // there.
                string scriptFilePath = globalManager.GetAllGlobalLabel()[parseLine];
                ReadFile(scriptFilePath, parseLine);
            }
            else
            {
                // Otherwise the label is looked up in the current file, and a missing name makes
                // the indexer throw.
                nowActiveLine = Label[parseLine];
            }
        }
        //go処理
        else if (nowViewLine.StartsWith("\\GO"))
        {
            Dictionary<string, string> dictionaryGlobalLabel = globalManager.GetAllGlobalLabel();

            if (dictionaryGlobalLabel.ContainsKey(parseLine))
            {
                //Globalラベルになったら
                string scriptFilePath = globalManager.GetAllGlobalLabel()[parseLine];
                ReadFile(scriptFilePath, parseLine);
            }
            else
            {
                nowActiveLine = Label[parseLine];
            }
        }
    }

    /// <summary>\returnコマンドの処理</summary>
    private void ReturnMethodAnalysis()
    {
        // RETURN needs a matching GOSUB entry on the stacks; the top file is reloaded without a
        // label, then the saved line is restored.
        int lastIndex = returnScriptLineNum.Count - 1;
        int returnScriptActiveLine = returnScriptLineNum[lastIndex];
        string scriptFileName = returnScriptFileName[returnScriptFileName.Count - 1];

        ReadFile(scriptFileName, string.Empty);
        // Set after ReadFile because ReadFile with an empty label does not move nowActiveLine; the
        // main loop's increment then resumes on the line after GOSUB.
        nowActiveLine = returnScriptActiveLine;
        returnScriptLineNum.RemoveAt(returnScriptLineNum.Count - 1);
        returnScriptFileName.RemoveAt(returnScriptFileName.Count - 1);
    }

    /// <summary>ifのif分岐に当たる処理</summary>
    private void IfStatementAnalysis(string nowViewLine)
    {
        // checkFlag false means the condition failed, and the block is skipped at the end of this
        // method.
        bool checkFlag = true;
        if (nowViewLine.StartsWith("if") || nowViewLine.StartsWith("else if"))
        {
            if (nowViewLine.StartsWith("if"))
                ifFlag = true;
            if (nowViewLine.StartsWith("else if"))
                elseIfFlag = true;

            //if文のみを分解して検証する
            string[] splitLine = nowViewLine.Split(splitLinefeedn[0]);
            string parseChar = splitLine[0];
            parseChar = parseChar.TrimStart();
            // Tokens are space-separated: "if $flag >= 2 {" gives if, $flag, >=, 2 and {, read as
            // variable, operator and constant at positions 1 to 3.
            string[] ifline = parseChar.Split(splitHalfSpace[0]);

            //条件式が複数あったら
            if (nowViewLine.Contains("&&") || nowViewLine.Contains("||"))
            {
                //条件の変数算出文字
                string calculationVariableChar = string.Empty;
                //if文で使用する符号
                string signChar = string.Empty;
                //比較文字列
                string comparisonValueChar = string.Empty;
                // Counts how many of the two conditions held: && needs 2, || needs at least 1.
                int checkAndOrCount = 0;
                // 条件式で合格した仕訳分
                if (ifline.Length >= 9)
                {

                    // Example: "if $a == 1 && $b > 0 {" has nine tokens, with the second condition
                    // at positions 5 to 7; with fewer tokens nothing is evaluated and checkFlag
                    // stays true.
                    calculationVariableChar = ifline[1];
                    signChar = ifline[2];
                    comparisonValueChar = ifline[3];

                    //比較対象が変数だったら
                    if (calculationVariableChar.StartsWith("$"))
                    {
                        //インゲームに存在していた比較対象の値
                        string igValueStr = globalManager.GetAllIngames()[calculationVariableChar];
                        // The stored GlobalManager value is tried first; the buffered value from
                        // earlier $ lines is tried only if that comparison fails, so either one
                        // passing counts.
                        int igValueInt = int.Parse(igValueStr);

                        int comConstantInt = int.Parse(comparisonValueChar);
                        if (CheckComparisonValue(igValueInt, signChar, comConstantInt))
                        {
                            checkAndOrCount++;
                        }
                        // 値の更新があった場合にはひとまず値をキーした状態で保持しておき
                        // 一旦、値を取りだしているのでそこの値で再度比較する
                        else if (oneTimeVariableDic.ContainsKey(calculationVariableChar))
                        {
                            igValueStr = oneTimeVariableDic[calculationVariableChar];
                            igValueInt = int.Parse(igValueStr);

                            comConstantInt = int.Parse(comparisonValueChar);
                            if (CheckComparisonValue(igValueInt, signChar, comConstantInt))
                            {
                                checkAndOrCount++;
                            }
                        }
                    }
                    //定数だったら
                    else
                    {
                        // When the left side is not a $ variable, the constant is compared with 0,
                        // unless ScriptGameOrder recognizes the whole line as a game method, in
                        // which case its returned value is used.
                        int comConstantInt = int.Parse(comparisonValueChar);
                        int tmpInt = 0;
                        if (ScriptGameOrder.Instance.CheckGameMethod(nowViewLine)) //GameMethodだったら
                        {
                            tmpInt = ScriptGameOrder.Instance.ScriptGetMethodList(nowViewLine);
                        }

                        if (CheckComparisonValue(tmpInt, signChar, comConstantInt))
                        {
                            checkAndOrCount++;
                        }
                    }

                    //条件式が複数あったら
                    calculationVariableChar = ifline[5];
                    signChar = ifline[6];
                    comparisonValueChar = ifline[7];

                    //比較対象が変数だったら
                    if (calculationVariableChar.StartsWith("$"))
                    {
                        //インゲームに存在していた比較対象の値
                        string igValueStr = globalManager.GetAllIngames()[calculationVariableChar];
                        int igValueInt = int.Parse(igValueStr);

                        int comConstantInt = int.Parse(comparisonValueChar);
                        if (CheckComparisonValue(igValueInt, signChar, comConstantInt))
                        {
                            checkAndOrCount++;
                        }
                        // 値の更新があった場合にはひとまず値をキーした状態で保持しておき
                        // 一旦、値を取りだしているのでそこの値で再度比較する
                        else if (oneTimeVariableDic.ContainsKey(calculationVariableChar))
                        {
                            igValueStr = oneTimeVariableDic[calculationVariableChar];
                            igValueInt = int.Parse(igValueStr);

                            comConstantInt = int.Parse(comparisonValueChar);
                            if (CheckComparisonValue(igValueInt, signChar, comConstantInt))
                            {
                                checkAndOrCount++;
                            }
                        }
                    }
                    //定数だったら
                    else
                    {
                        int comConstantInt = int.Parse(comparisonValueChar);
                        int tmpInt = 0;
                        if (ScriptGameOrder.Instance.CheckGameMethod(nowViewLine)) //GameMethodだったら
                        {
                            tmpInt = ScriptGameOrder.Instance.ScriptGetMethodList(nowViewLine);
                        }

                        if (CheckComparisonValue(tmpInt, signChar, comConstantInt))
                        {
                            checkAndOrCount++;
                        }
                    }

                    // A line holding both && and || runs both checks.
                    if (nowViewLine.Contains("&&"))
                    {
                        if (checkAndOrCount == 2)
                        {
                            ifFastenCount++;
                            ifFastenFlag = true;
                        }
                        else
                        {
                            checkFlag = false;
                        }
                    }

                    if (nowViewLine.Contains("||"))
                    {
                        if (checkAndOrCount >= 1)
                        {
                            ifFastenCount++;
                            ifFastenFlag = true;
                        }
                        else
                        {
                            checkFlag = false;
                        }
                    }
                }
            }
            else
            {
                //条件の変数算出文字
                string calculationVariableChar = string.Empty;
                //if文で使用する符号
                string signChar = string.Empty;
                //比較文字列
                string comparisonValueChar = string.Empty;
                //条件式が１つだったら
                if (ifline.Length >= 5)
                {
                    // A single condition needs five or more tokens; with fewer, checkFlag stays
                    // true and no count is added.
                    calculationVariableChar = ifline[1];
                    signChar = ifline[2];
                    comparisonValueChar = ifline[3];

                    //比較対象が変数だったら
                    if (calculationVariableChar.StartsWith("$"))
                    {
                        //インゲームに存在していた比較対象の値
                        string igValueStr = globalManager.GetAllIngames()[calculationVariableChar];
                        int igValueInt = int.Parse(igValueStr);

                        int comConstantInt = int.Parse(comparisonValueChar);
                        // A pass raises ifFastenCount so the matching } can lower it again.
                        if (CheckComparisonValue(igValueInt, signChar, comConstantInt))
                        {
                            ifFastenCount++;
                            ifFastenFlag = true;
                        }
                        // 値の更新があった場合にはひとまず値をキーした状態で保持しておき
                        // 一旦、値を取りだしているのでそこの値で再度比較する
                        else if (oneTimeVariableDic.ContainsKey(calculationVariableChar))
                        {
                            igValueStr = oneTimeVariableDic[calculationVariableChar];
                            igValueInt = int.Parse(igValueStr);

                            comConstantInt = int.Parse(comparisonValueChar);
                            if (CheckComparisonValue(igValueInt, signChar, comConstantInt))
                            {
                                ifFastenCount++;
                                ifFastenFlag = true;
                            }
                            else
                            {
                                checkFlag = false;
                            }
                        }
                        else
                        {
                            checkFlag = false;
                        }
                    }
                    //定数だったら
                    else
                    {
                        int comConstantInt = int.Parse(comparisonValueChar);
                        int tmpInt = 0;
                        if (ScriptGameOrder.Instance.CheckGameMethod(nowViewLine)) //GameMethodだったら
                        {
                            tmpInt = ScriptGameOrder.Instance.ScriptGetMethodList(nowViewLine);
                        }

                        if (CheckComparisonValue(tmpInt, signChar, comConstantInt))
                        {
                            ifFastenCount++;
                            ifFastenFlag = true;
                        }
                        else
                        {
                            checkFlag = false;
                        }
                    }
                }
            }
        }
        else
        {
            // ifに引っかかって評価を通しながら進行した場合に
            // その先のelse系統のステートメントはスルーする
            // ※当初この仕組みなしでやってたためelseが内部のifの否定で扱われて動作がおかしかった
            if (!ifFlag && !elseIfFlag)
            {
                // Whether or not the count rises, checkFlag stays true for a plain else, so the
                // lines after it are walked rather than skipped here.
                ifFastenCount++;
                ifFastenFlag = true;
            }
        }

        //if文の条件分岐が成立していなかったらifが終わる所まで移動させる
        if (!checkFlag)
        {
            //デフォルト値
            int tmpcheck = nowViewLine.Contains("{") ? 0 : -1;
            // Scanning starts after the if line with the count at 0 when the if line holds the
            // "{" and at -1 otherwise, so the scan stops at the "}" that closes the block.
            // nowActiveLine is left on that line and the main loop
            // steps past it. If no such line is found, nowActiveLine does not change.
            for (int i = nowActiveLine + 1; i < analysisScriptline.Count; i++)
            {
                // Example: with "if $x == 1" followed by "{", "$y = 2" and "}", the count goes -1,
                // 0, 0, -1, and the scan stops on the }.
                string nowLine = analysisScriptline[i];
                //デフォルト値を足す
                if (nowLine.Contains("{"))
                {
                    tmpcheck++;
                }
                //デフォルト値を引く
                if (nowLine.Contains("}"))
                {
                    tmpcheck--;
                }

                //}の場合
                if (tmpcheck < 0)
                {
                    nowActiveLine = i;
                    // The skip lowers ifFastenCount the same way the main loop's } handling does.
                    ifFastenCount--;
                    if (ifFastenCount == 0)
                    {
                        ifFastenFlag = false;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>計算処理をして返す</summary>
    private bool CheckComparisonValue(int variableValue, string symbol, int comparisonValue)
    {
        // Two-character operators are tested before > and <, because Contains(">") would also
        // match ">="; an unknown symbol returns false.
        if (symbol.Contains("=="))
        {
            if (variableValue == comparisonValue)
            {
                return true;
            }
        }
        else if (symbol.Contains("!="))
        {
            if (variableValue != comparisonValue)
            {
                return true;
            }
        }
        else if (symbol.Contains(">="))
        {
            if (variableValue >= comparisonValue)
            {
                return true;
            }
        }
        else if (symbol.Contains("<="))
        {
            if (variableValue <= comparisonValue)
            {
                return true;
            }
        }
        else if (symbol.Contains(">"))
        {
            if (variableValue > comparisonValue)
            {
                return true;
            }
        }
        else if (symbol.Contains("<"))
        {
            if (variableValue < comparisonValue)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>変数関連の計算処理を担う</summary>
    private void VariableCalculationAnalysis(string nowViewLine)
    {
        string[] splitLine = nowViewLine.Split(splitLinefeedn[0]);
        string checkLine = splitLine[0];
        checkLine = checkLine.TrimStart();
        // "$gold = 100" buffers "100" as text without parsing, while "$gold + 5" adds to the
        // buffered value, or to the GlobalManager value on first use.
        string[] ifline = checkLine.Split(splitHalfSpace[0]);

        if (ifline.Length >= 3)
        {
            string variableValue = ifline[0];
            // Operators other than = and + are ignored, and so are lines with fewer than three
            // tokens.
            string calculationValue = ifline[2];

            //代入
            if (ifline[1] == "=")
            {
                // 対象のKEYが存在するか？ しなければ追加
                if (!oneTimeVariableDic.ContainsKey(variableValue))
                {
                    oneTimeVariableDic.Add(variableValue, calculationValue);
                }
                else
                {
                    oneTimeVariableDic[variableValue] = calculationValue;
                }
            }
            else if (ifline[1] == "+")
            {
                // 対象のKEYが存在するか？ しなければ追加
                if (!oneTimeVariableDic.ContainsKey(variableValue))
                {
                    // 辞書に持っていなくて実際にインにもいないケースはないので注意
                    if (globalManager.GetAllIngames().ContainsKey(variableValue))
                    {
                        // Example: with GlobalManager holding 40 for $gold, "$gold + 5" buffers
                        // "45"; if the variable is absent there, the raw "5" is buffered.
                        string valueStr = globalManager.GetAllIngames()[variableValue];
                        int valueInt = int.Parse(valueStr);

                        int calcInt = int.Parse(calculationValue);
                        calculationValue = (valueInt + calcInt).ToString();
                    }
                    oneTimeVariableDic.Add(variableValue, calculationValue);
                }
                else
                {
                    int valueInt;
                    int calcInt;
                    // If either side is not an integer, the right-hand text replaces the buffered
                    // value unchanged.
                    if (int.TryParse(oneTimeVariableDic[variableValue], out valueInt) && int.TryParse(calculationValue, out calcInt))
                    {
                        calculationValue = (valueInt + calcInt).ToString();
                    }
                    oneTimeVariableDic[variableValue] = calculationValue;
                }
            }
        }
    }

    /// <summary>変数の値の更新処理を担う</summary>
    private void SetVariableCalculation()
    {
        foreach(KeyValuePair<string, string> item in oneTimeVariableDic)
        {
            // Only variables GlobalManager already holds are written; buffered names it lacks are
            // left out.
            if (globalManager.GetAllIngames().ContainsKey(item.Key))
            {
                SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()[item.Key] = item.Value;
            }
        }

        // 変数値更新必須処理
        if (oneTimeVariableDic.Count > 0)
        {
            // The refresh calls run after the values are written, and whenever anything was
            // buffered, even if no name matched.
            GuildMaster.GuildStatusManager.Instance.ChangeVariableValue();
            GuildMaster.ItemListManager.Instance.SetAddShopList();
            GuildMaster.QuestManager.Instance.SetQuestSet();
            GuildMaster.QuestManager.Instance.SetSideQuestSet();
        }
    }

    /// <summary>ゲーム記載可能メソッドの処理を実行</summary>
    private void SetMethodCalculation()
    {
        for (int i = 0; i < oneTimeMethodDic.Count; i++)
        {
            // Entries run in the order they were reached during the walk.
            if (oneTimeMethodDic[i].StartsWith("\\SETDUNGEON"))
            {
                GameOrderAnalysis.Instance.SetDungeonAnalysis(oneTimeMethodDic[i]);
            }
        }
    }
}
