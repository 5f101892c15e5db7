using System.Collections.Generic;

/// <summary>
/// Profiles already fetched from the server, by Facebook id, so they are not asked for again.
/// </summary>
public class UserCache : Dictionary<string, ProfileData> {
}
