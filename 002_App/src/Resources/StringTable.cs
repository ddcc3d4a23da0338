namespace Resources
{
    /// <summary>
    /// The plug-in's hidden strings: each entry returns its own name.
    /// </summary>
    internal static class StringTable
    {
        public static string TextEntry0() => nameof(TextEntry0);
        public static string TextEntry1() => nameof(TextEntry1);
        public static string TextEntry2() => nameof(TextEntry2);
        public static string TextEntry3() => nameof(TextEntry3);
        public static string TextEntry4() => nameof(TextEntry4);
        public static string TextEntry5() => nameof(TextEntry5);
        public static string TextEntry6() => nameof(TextEntry6);
        public static string TextEntry7() => nameof(TextEntry7);
        public static string TextEntry8() => nameof(TextEntry8);
        public static string TextEntry9() => nameof(TextEntry9);
        public static string TextEntry10() => nameof(TextEntry10);
        public static string TextEntry11() => nameof(TextEntry11);
        public static string TextEntry12() => nameof(TextEntry12);
    }
}
