// Stand-in for the engine's player: placeholder until the host loop lands.
public static class Program { public static void Main(string[] args) { } }
