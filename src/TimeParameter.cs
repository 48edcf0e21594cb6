public enum TimeParameter
{
    Zone8 = 8
}
