/*
 * Splits a command line into tokens, one token per call. Whitespace separates tokens, and a pair
 * of double quotes groups text, spaces included, into one token. NextIdent reads characters
 * through Next, which advances buffPos and records curchar and curcharpos. It returns null once no
 * characters remain, which is how CmdParser knows to stop.
 */
using System;
using System.Text;

namespace Mmo.Shell
{
    public class CmdLexer
    {
        private readonly char keyDoubleQ = '"';
        private readonly char keyEsc = '\\';

        private readonly bool processKeyEsc;
        private readonly string text;
        private readonly string buff;
        private int buffPos;
        private char curchar;
        private int curcharpos = -1;
        private string curident;

        public CmdLexer(string input)
        {
            this.processKeyEsc = false;
            // Maps character code 12288 to a plain space so that isWhitespace treats it as a
            // separator.
            input = input.Replace((char)12288, (char)32);
            this.buff = input;
            this.buffPos = 0;
            this.text = input;
        }

        /// <summary>
        /// For the input say "hello world" x, successive calls return say, hello world, x and then
        /// null. Leading whitespace is skipped while the builder is still empty.
        /// </summary>
        public string NextIdent()
        {
            StringBuilder builder = new StringBuilder();
            bool process = false;
            bool mark = false;
            int startPos = -1;
            while (true)
            {
                if (!HasNext())
                {
                    break;
                }
                Next();
                // 开启'\'转义则转义其后的所有字符
                if (process)
                {
                    builder.Append(curchar);
                    process = false;
                }
                else if (processKeyEsc && curchar == keyEsc)
                {
                    // 转义开启且下一个是'\'则转义后移一位所有字符，空格也不允许忽略
                    process = true;
                }
                // 双引号切换模式，两双引号之间的内容可以忽略空格
                else if (curchar == keyDoubleQ)
                {
                    if (mark)
                    {
                        break; // 第二处双引号
                    }
                    else
                    {
                        mark = true;
                        startPos = curcharpos;
                    }
                }
                // 没开启'\'转义则除了双引号忽略的空格以外的所有字符可略过
                else
                {
                    if (isWhitespace(curchar))
                    {
                        if (mark)
                        {
                            builder.Append(curchar);
                            continue;
                        }
                        // Whitespace after collected text ends the token. The separator is
                        // consumed, so the next call starts just past it.
                        if (builder.Length > 0)
                        {
                            Previous();
                            break;
                        }
                        continue;
                    }
                    builder.Append(curchar);
                }
            }

            // 没找到结束双引号
            if (mark && curchar != keyDoubleQ)
            {
                // Reached when input ends inside an open quote. startPos is the index of the
                // opening quote, e.g. 4 for say "hi.
                throw new ShellException("not found end quotation startPos:" + startPos);
            }

            // An empty result becomes null, the end-of-input signal for callers.
            if (builder.Length == 0)
            {
                curident = null;
            }
            else
            {
                curident = builder.ToString();
            }

            return curident;
        }

        private char Next()
        {
            if (buffPos < buff.Length)
            {
                curcharpos = buffPos;
                curchar = buff[buffPos++];
                return curchar;
            }
            else
            {
                // NextIdent checks HasNext before each read.
                throw new ShellException("EOF");
            }
        }

        // 反向一位
        private void Previous()
        {
            buffPos--;
            Next();
        }

        /// <summary>
        /// Treats the listed character codes as separators outside quotes; inside quotes they are
        /// kept as text.
        /// </summary>
        private bool isWhitespace(char ch) {
            return ch == 32 || ch == 10 || ch == 13 || ch == 9 || ch == 12 || ch == 8;
        }

        private bool HasNext() {
            return buffPos < buff.Length;
        }
    }
}
