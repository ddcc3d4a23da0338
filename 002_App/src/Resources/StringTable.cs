namespace Resources
{
    /// <summary>
    /// The plug-in's hidden strings: each entry returns its own name, but the snapshot's date format (TextEntry8),
    /// which returns "O", and its file name format (TextEntry9), its name and one slot for each of its two arguments.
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
        public static string TextEntry8() => "O";
        public static string TextEntry9() => nameof(TextEntry9) + " {0} {1}";
        public static string TextEntry10() => nameof(TextEntry10);
        public static string TextEntry11() => nameof(TextEntry11);
        public static string TextEntry12() => nameof(TextEntry12);
    }
}
