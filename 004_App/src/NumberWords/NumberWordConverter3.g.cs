using System;

namespace NumberWords
{
    internal class NumberWordConverter3 : Core2.INumericLabel
    {
        int Core2.INumericLabel.Number() => Number;
        public int Number => 12;

        private static readonly string[] UnitsArray =
            {
                            App.Strings.StringTable.Text1040(), // 0
                            App.Strings.StringTable.Text1041(), // 1
                            App.Strings.StringTable.Text1042(), // 2
                            App.Strings.StringTable.Text1043(), // 3
                            App.Strings.StringTable.Text1044(), // 4
                            App.Strings.StringTable.Text1045(), // 5
                            App.Strings.StringTable.Text1046(), // 6
                            App.Strings.StringTable.Text1047(), // 7
                            App.Strings.StringTable.Text1048(), // 8
                            App.Strings.StringTable.Text1049(), // 9
                            App.Strings.StringTable.Text1050(), // 10
                            App.Strings.StringTable.Text1051(), // 11
                        };

        public string Format(long numberPattern)
        {
            long number = numberPattern;

            System.Text.StringBuilder result = new System.Text.StringBuilder();

            if (number > (long)Math.Pow(10, Number))
            {
                throw new ArgumentOutOfRangeException(string.Format(App.Strings.StringTable.Text643(), Number));
            }

            Func<long, long, int> getNumber = (x, y)
                => (int)((number % y) / x);

            // Получим число на позиции биллионов и триллионов
            long high = (long)Math.Pow(10, 9);
            long max = (long)Math.Pow(10, 12);
            if (number >= high && getNumber(high, max) > 0)
            {
                int segment = getNumber(high, max);
                if (segment > 1)
                {
                    GetUnderHundredNumber(result, segment);
                    result.Append(App.Strings.StringTable.Text1030());
                }
                else
                {
                    result.Append(App.Strings.StringTable.Text1031());
                }

                result.Append(App.Strings.StringTable.Text338());
            }

            // Число на позиции миллионов и биллионов.
            high = (long)Math.Pow(10, 6);
            max = (long)Math.Pow(10, 9);
            if (number >= high && getNumber(high, max) > 0)
            {
                int segment = getNumber(high, max);
                if (segment > 1)
                {
                    GetUnderHundredNumber(result, segment);
                    result.Append(App.Strings.StringTable.Text1032());
                }
                else
                {
                    result.Append(App.Strings.StringTable.Text1033());
                }

                result.Append(App.Strings.StringTable.Text338());
            }

            // Число на позиции миллионов и тысяч.
            high = (long)Math.Pow(10, 3);
            max = (long)Math.Pow(10, 6);
            if (number >= high && getNumber(high, max) > 0)
            {
                int segment = getNumber(high, max);
                if (segment > 1)
                {
                    GetUnderHundredNumber(result, segment);
                    result.Append(App.Strings.StringTable.Text1034());
                }
                else
                {
                    result.Append(App.Strings.StringTable.Text1035());
                }

                result.Append(App.Strings.StringTable.Text338());
            }

            // Число на позиции единиц и десятков.
            high = (long)Math.Pow(10, 0);
            max = (long)Math.Pow(10, 3);
            if (number >= high)
            {
                GetUnderHundredNumber(result, getNumber(high, max));
            }
            else if (number == 0)
            {
                result.Append(UnitsArray[number]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Получить строку с числом в пределах единиц и сотен.
        /// </summary>
        private void GetUnderHundredNumber(
            System.Text.StringBuilder result,
            int number)
        {
            if (number == 0)
            {
                return;
            }

            int hundreds = number / 100; // Сотни
            int two = number - (hundreds * 100); // Число по модулу до сотен
            int tens = two / 10; // Десятки
            int units = two % 10; // Единицы

            // Сотни
            if (hundreds > 1)
            {
                result.Append(UnitsArray[hundreds]);
                result.Append(App.Strings.StringTable.Text1036());
                if (two > 0)
                {
                    result.Append(' ');
                }
            }
            else if (hundreds == 1)
            {
                result.Append(App.Strings.StringTable.Text1037());
                if (two > 0)
                {
                    result.Append(' ');
                }
            }

            // Единицы и десятки
            if (two >= 20)
            {
                result.Append(UnitsArray[tens]);
                result.Append(App.Strings.StringTable.Text1038());
                if (units > 0)
                {
                    result.Append(' ');
                    result.Append(UnitsArray[units]);
                }
            }
            else
            {
                if (two > 11)
                {
                    result.Append(UnitsArray[units]);
                    result.Append(App.Strings.StringTable.Text1039());
                }
                else if ((two != 0) && number != 0)
                {
                    result.Append(UnitsArray[two]);
                }
            }
        }
    }
}
