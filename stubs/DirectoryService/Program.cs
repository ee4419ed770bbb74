// Stand-in for the directory service that the app posts groups to and lists them from:
// keeps the posted groups in memory, in order. Start it with --urls http://127.0.0.1:<port>.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

var groups = new ConcurrentQueue<JsonObject>();
var app = WebApplication.Create(args);
app.MapGet("/api/activegroups", () => groups.ToArray());
app.MapPost("/api/activegroups", (JsonObject group) =>
{
    groups.Enqueue(group);
    return Results.Created("/api/activegroups", group);
});
app.Run();
