/*
 * Holds static character tables for punctuation, sentence ends, brackets, serial-number markers
 * and list numbering symbols, plus helpers that turn numbering text into integers. CnNumbToInt
 * parses Chinese numerals through MoneyCnChrToNumb, keeping a pending digit, a section below 万 and
 * a running total. GetIndexFromNumbStr weights dotted numbers so they compare in order.
 * IsNumbsSymbolGroup and GetSymbolIndex search the NumbsSymbolGroup table, and GetSymbolIndex also
 * reports where a symbol sits.
 */
using System;

namespace Cylerel.Common
{
    internal class SpecialSymbolsHelper
    {
        internal static readonly char[] AllPuncts = "\"'$([{£¥‘“＜〈《【〔〖〝﹙﹛﹝＄（［｛￡￥!%),.:;>?]}¢¨°·ˇˉ―-‐‒–—|｜‖’”…‰′″›℃∶、。〃〉＞》】〕〗〞﹚﹜﹞！＂％＇），．：；？］｀｝～￠~「『」』﹄︶︺︾﹀\\*+＋#/／<≤≥≯±×﹣－∠→²³=ΦφδμεΩσ＃㎝_@«»".ToCharArray(); //公文

        internal static readonly char[] Space = "".ToCharArray();
        internal static readonly char[] ParaTag = "\r\n\f\v\t\a".ToCharArray();
        internal static readonly char[] ParaTagNoN = "\r\f\v\t\a".ToCharArray();
        internal static readonly char[] SencEnd = "!,;?…。！，；？".ToCharArray();//句尾符号
        internal static readonly char[] GroupLeftKH = "(﹙（".ToCharArray();
        internal static readonly char[] GroupRightKH = ")﹚）".ToCharArray();
        /// <summary>
        /// Seven rows of twenty symbols. Each row holds one numbering style and the column gives
        /// the item's zero-based position, which GetSymbolIndex returns; a symbol that appears more
        /// than once in a row is found only at its first column.
        /// </summary>
        internal static readonly char[,] NumbsSymbolGroup = {{ '①', '②', '③', '④', '⑤', '⑥', '⑦', '⑧', '⑨', '⑩', '⑪', '⑫', '⑬', '⑭', '⑮', '⑯', '⑰', '⑱', '⑲', '⑳' },
                                                {'⑴', '⑵', '⑶', '⑷', '⑸', '⑹', '⑺', '⑻', '⑼', '⑽', '⑾', '⑿', '⒀', '⒁', '⒂', '⒃', '⒄', '⒅', '⒆', '⒇'},
                                                {'Ⅰ','Ⅱ','Ⅲ','Ⅳ','Ⅴ','Ⅵ','Ⅶ','Ⅷ','Ⅸ','Ⅹ','Ⅺ','Ⅻ','Ⅼ','Ⅽ','Ⅾ','Ⅿ','Ⅿ','Ⅿ','Ⅿ','Ⅿ'},
                                                {'ⅰ','ⅱ','ⅲ','ⅳ','ⅴ','ⅵ','ⅶ','ⅷ','ⅸ','ⅹ','ⅺ','ⅻ','ⅼ','ⅽ','ⅾ','ⅿ','ↀ','ↁ','ↂ','Ↄ'},
                                                { '⒈', '⒉', '⒊', '⒋', '⒌', '⒍', '⒎', '⒏', '⒐', '⒑', '⒒', '⒓', '⒔', '⒕', '⒖', '⒗', '⒘', '⒙', '⒚', '⒛' },
                                                { '㈠', '㈡', '㈢', '㈣', '㈤', '㈥', '㈦', '㈧', '㈨', '㈩','㈠', '㈡', '㈢', '㈣', '㈤', '㈥', '㈦', '㈧', '㈨', '㈩' },
                                                { '１', '２', '３', '４', '５', '６', '７', '８', '９', '０','１', '２', '３', '４', '５', '６', '７', '８', '９', '０' }
                                            };
        internal static readonly char[] NumbsSymbolAll = "0123456789０１２３４５６７８９①②③④⑤⑥⑦⑧⑨⑩⑪⑫⑬⑭⑮⑯⑰⑱⑲⑳⑴⑵⑶⑷⑸⑹⑺⑻⑼⑽⑾⑿⒀⒁⒂⒃⒄⒅⒆⒇一二三四五六七八九十abcdefghijklmnopqrstABCDEFGHIJKLMNOPQRSTⅠⅡⅢⅣⅤⅥⅦⅧⅨⅩⅪⅫⅰⅱⅲⅳⅴⅵⅶⅷⅸⅹ⒈⒉⒊⒋⒌⒍⒎⒏⒐⒑⒒⒓⒔⒕⒖⒗⒘⒙⒚⒛㈠㈡㈢㈣㈤㈥㈦㈧㈨㈩".ToCharArray();//数字及编号符号
        internal static readonly char[] NumbCn = "零一二三四五六七八九十".ToCharArray();
        internal static readonly char[] SerialTag = "第(﹙（.、)﹚）条章节卷部篇步:∶：".ToCharArray();
        internal static readonly char[] SerialPrev = "第(﹙（".ToCharArray();
        internal static readonly char[] SerialNext = ".、)﹚）条章节卷部篇步:∶：".ToCharArray();

        internal static readonly char[] NounStart = ":∶：".ToCharArray();
        internal static readonly char[] Quantifier = "次回个位条匹头只颗根张片道块粒顿把台件顶枚座栋面扇间堵辆列架艘支场发门轮朵阵场".ToCharArray();//数量词
        internal static readonly char[] SpecialSymbol = "√□■★☑φ●△○".ToCharArray();//特殊符号  

        /// <summary>
        /// 转换中文金额汉字
        /// </summary>
        /// <param name="cnChr"></param>
        private static int MoneyCnChrToNumb(char cnChr)
        {
            // Both the everyday and the formal form of each digit and unit map to the same value;
            // any other character, including 零, gives 0, so CnNumbToInt adds nothing for it.
            switch (cnChr)
            {
                case '壹':
                    return 1;
                case '一':
                    return 1;
                case '贰':
                    return 2;
                case '二':
                    return 2;
                case '叁':
                    return 3;
                case '三':
                    return 3;
                case '肆':
                    return 4;
                case '四':
                    return 4;
                case '伍':
                    return 5;
                case '五':
                    return 5;
                case '陆':
                    return 6;
                case '六':
                    return 6;
                case '柒':
                    return 7;
                case '七':
                    return 7;
                case '捌':
                    return 8;
                case '八':
                    return 8;
                case '玖':
                    return 9;
                case '九':
                    return 9;
                case '久':
                    return 9;
                case '拾':
                    return 10;
                case '十':
                    return 10;
                case '佰':
                    return 100;
                case '百':
                    return 100;
                case '仟':
                    return 1000;
                case '千':
                    return 1000;
                case '万':
                    return 10000;
                case '亿':
                    return 100000000;
                default:
                    return 0;
            }

        }

        /// <summary>
        /// 是否是编号
        /// </summary>
        internal static bool IsNumbsSymbolGroup(char chr)
        {
            // foreach over a two-dimensional array visits every element row by row, so this checks
            // all 140 cells.
            foreach (char find in NumbsSymbolGroup)
            {
                if (find == chr)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 将中文大写数字转换成整数
        /// </summary>
        /// <param name="cnTxt"></param>
        internal static int CnNumbToInt(string cnTxt)
        {
            // Null or empty input gives 0, the same result as text with no recognised characters.
            if (string.IsNullOrEmpty(cnTxt))
                return 0;

            int intResult = 0;
            int section = 0;//万、亿以下的一节
            // Holds a number that has not yet been multiplied by a unit.
            int digit = 0;

            for (int i = 0; i < cnTxt.Length; i++)
            {
                int value = MoneyCnChrToNumb(cnTxt[i]);

                // Values below 10 are plain digits and wait in digit for the next unit.
                if (value < 10)
                {
                    digit += value;
                    continue;
                }
                // Units 十, 百 and 千 fold the pending digit into section.
                if (value < 10000)
                {
                    //十、百、千只乘它前面的数字，"十"开头时数字为1
                    section += (digit == 0 ? 1 : digit) * value;
                    digit = 0;
                    continue;
                }

                // 万 or 亿 scales everything gathered so far: for "三万五千" this step gives 3 × 10000 =
                // 30000, and the end of the method adds 5000 for a result of 35000.
                intResult = (intResult + section + digit) * value;
                section = 0;
                digit = 0;
            }
            // The trailing section and digit are added last, so "一百二十三" ends with section 120 and
            // digit 3 and gives 123, and "十五" gives 10 + 5 = 15.
            return intResult + section + digit;
        }

        /// <summary>
        /// 将编号转换成可以用来比较的整数值
        /// </summary>
        /// <param name="numbStr"></param>
        internal static int GetIndexFromNumbStr(string numbStr)
        {
            int intResult = 0;
            // Null input throws here; any segment that is not an integer resets the result to 0.
            string[] strArray = numbStr.Split('.');

            for (int i = 0; i < strArray.Length; i++)
            {
                if (int.TryParse(strArray[i], out int temp))
                {
                    // Each segment is weighted by 100 per level counted from the right, so "1.2.3"
                    // gives 1×10000 + 2×100 + 3 = 10203 and "2.10" gives 210; the ordering holds
                    // only while every segment stays within 0–99.
                    intResult += temp * (int)Math.Pow(100, (strArray.Length - i - 1));
                }
                else
                {
                    intResult = 0;//如果转换失败则归0
                    break;
                }
            }
            return intResult;
        }


        /// <summary>
        /// 获取指定字符在 NumbsSymbolGroup 中的第一个出现的行列索引号，用于判断某个字符是否是标题编号。
        /// </summary>
        internal static Tuple<int, int> GetSymbolIndex(char chr)
        {
            // Rows and columns are read from the array itself, so extending the table needs no
            // change here.
            int rows = NumbsSymbolGroup.GetLength(0);
            int cols = NumbsSymbolGroup.GetLength(1);

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (NumbsSymbolGroup[i, j] == chr)
                        return new Tuple<int, int>(i, j);
                }
            }
            // (-1, -1) marks a character that is not in the table. Otherwise the first match in
            // row-major order wins, so ③ gives (0, 2).
            return new Tuple<int, int>(-1, -1);
        }
    }
}
