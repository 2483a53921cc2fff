/// <summary>
/// Declares two named values, m1 and m2, backed by int values 0 and 1.
/// </summary>
public enum m_Type { m1, m2 }
