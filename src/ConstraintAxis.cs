/// <summary>
/// Names the three spatial axes X, Y and Z as enum values.
/// </summary>
public enum ConstraintAxis { X, Y, Z }
