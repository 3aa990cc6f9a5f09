/*
 * TextBox that shows Lua source with syntax colouring by drawing the text itself. The built-in
 * text is kept invisible by forcing Foreground to Transparent, and OnRender paints the background
 * and a FormattedText copy of Text coloured by four regex passes. TextChanged, scroll changes and
 * IsEnabled changes each call InvalidateVisual so the painted copy follows the content, and the
 * stored scroll offset shifts it into line with the scrolled text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace LanveNo.AreaTool.Windows.Controls
{
    public partial class LuaTextBox : TextBox
    {
        static LuaTextBox()
        {
            // Defaulting Foreground to Transparent, and resetting any other value in
            // OnForegroundChanged, keeps the base TextBox text hidden; a visible Foreground would
            // draw a second copy under the coloured one. IsEnabled is overridden only to attach a
            // redraw callback.
            Control.ForegroundProperty.OverrideMetadata(typeof(LuaTextBox), new FrameworkPropertyMetadata(Brushes.Transparent, OnForegroundChanged));
            UIElement.IsEnabledProperty.OverrideMetadata(typeof(LuaTextBox), new FrameworkPropertyMetadata(true, OnIsEnableChanged));
        }

        // 用于匹配 Lua 脚本中关键字的正则表达式
        private readonly string KeywordReg = @"\band\b" + "|" + @"\bbreak\b" + "|" + @"\bdo\b" + "|" + @"\belse\b" + "|" + @"\belseif\b" + "|" + @"\bend\b" + "|" + @"\bfalse\b" + "|" + @"\bfor\b" + "|" + @"\bfunction\b" + "|" + @"\bif\b"
                                            + "|" + @"\bin\b" + "|" + @"\blocal\b" + "|" + @"\bnil\b" + "|" + @"\bnot\b" + "|" + @"\bor\b" + "|" + @"\brepeat\b" + "|" + @"\breturn\b" + "|" + @"\bthen\b" + "|" + @"\btrue\b" + "|" + @"\buntil\b"
                                            + "|" + @"\bwhile\b";

        public LuaTextBox()
        {
            InitializeComponent();

            // KeywordReg is an instance field initialised before the constructor body runs, so it
            // is ready here. The \b anchors allow whole-word matches only: "end" matches, but
            // "ending" does not.
            m_RegKeyword = new Regex(KeywordReg, RegexOptions.Compiled);
            // Each number needs a word boundary at both ends, so "10" and "3.14" match but the 1
            // in "x1" does not.
            m_RegNumber = new Regex(@"\b(?:[0-9]*\.)?[0-9]+\b", RegexOptions.Compiled);
            // Only double-quoted strings on a single line are matched, with backslash escapes
            // allowed inside; single-quoted strings are not coloured.
            m_RegString = new Regex(@"""[^""\\\r\n]*(?:\\.[^""\\\r\n]*)*""", RegexOptions.Compiled);
            // Multiline makes $ match at each line end, so a comment runs from -- to the end of
            // its own line.
            m_RegComment = new Regex(@"--.*$", RegexOptions.Multiline | RegexOptions.Compiled);

            m_Offset = new Vector();

            Foreground = Brushes.Transparent;

            this.TextChanged += LuaTextBox_TextChanged;
        }

        // 用于解析 Lua 脚本中的关键字
        private readonly Regex m_RegKeyword;

        // 用于解析 Lua 脚本中的数字
        private readonly Regex m_RegNumber;

        // 用于解析 Lua 脚本中的字符串
        private readonly Regex m_RegString;

        // 用于解析 Lua 脚本中的注释
        private readonly Regex m_RegComment;

        // 记录文本框的偏移量
        private Vector m_Offset;

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Clipping to the control's bounds keeps text that the scroll offset has shifted from
            // painting outside the box.
            drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, ActualWidth, ActualHeight)));
            Brush brush = IsEnabled ? Background : new SolidColorBrush(Color.FromRgb(0xf4, 0xf4, 0xf4));
            drawingContext.DrawRectangle(brush, new Pen(), new Rect(0, 0, ActualWidth, ActualHeight));

            if (!string.IsNullOrEmpty(Text))
            {
                if (IsEnabled)
                {
                    // Text that no pass matches keeps this White base brush. The passes run in the
                    // order keywords, numbers, strings, comments, and a later pass overwrites
                    // earlier colours where ranges overlap. In "-- if 1" the comment pass turns
                    // the red 1 green, and a keyword inside a string ends up white but stays bold,
                    // since only the keyword pass sets the weight.
                    FormattedText formatTxt = new FormattedText(Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                        new Typeface(FontFamily.Source), FontSize, Brushes.White);

                    // 匹配所有关键字
                    Match matchKeyword = m_RegKeyword.Match(Text);
                    while (matchKeyword.Success)
                    {
                        formatTxt.SetForegroundBrush(Brushes.Green, matchKeyword.Index, matchKeyword.Length);
                        formatTxt.SetFontWeight(FontWeights.Bold, matchKeyword.Index, matchKeyword.Length);
                        matchKeyword = matchKeyword.NextMatch();
                    }

                    // 匹配所有数字
                    matchKeyword = m_RegNumber.Match(Text);
                    while (matchKeyword.Success)
                    {
                        formatTxt.SetForegroundBrush(Brushes.Red, matchKeyword.Index, matchKeyword.Length);
                        matchKeyword = matchKeyword.NextMatch();
                    }

                    // 匹配所有字符串
                    matchKeyword = m_RegString.Match(Text);
                    while (matchKeyword.Success)
                    {
                        formatTxt.SetForegroundBrush(Brushes.White, matchKeyword.Index, matchKeyword.Length);
                        matchKeyword = matchKeyword.NextMatch();
                    }

                    // 匹配所有注释
                    matchKeyword = m_RegComment.Match(Text);
                    while (matchKeyword.Success)
                    {
                        formatTxt.SetForegroundBrush(Brushes.Green, matchKeyword.Index, matchKeyword.Length);
                        matchKeyword = matchKeyword.NextMatch();
                    }

                    Point p = new Point(4, 2);
                    // Subtracting m_Offset moves the drawing up and left by the scroll amount. At
                    // offset (0, 40) the first line is drawn at y = -38, so lines scrolled off the
                    // top fall outside the clip.
                    drawingContext.DrawText(formatTxt, p - m_Offset);
                }
                else
                {
                    FormattedText formatTxt = new FormattedText(Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                        new Typeface(FontFamily.Source), FontSize, Brushes.Gray);
                    Point p = new Point(4, 2);
                    drawingContext.DrawText(formatTxt, p - m_Offset);
                }
            }
        }

        /// <summary>
        /// 文本框变化时，重新绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LuaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// 滚动时重新绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_ContentHost_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only the offset is stored here; OnRender applies it during the redraw requested
            // next.
            m_Offset.X = e.HorizontalOffset;
            m_Offset.Y = e.VerticalOffset;
            InvalidateVisual();
        }

        /// <summary>
        /// 前景色变化
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LuaTextBox tb = (LuaTextBox)d;
            if (e.NewValue != Brushes.Transparent)
                tb.Foreground = Brushes.Transparent;
        }

        private static void OnIsEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LuaTextBox tb = (LuaTextBox)d;
            tb.InvalidateVisual();
        }
    }
}
