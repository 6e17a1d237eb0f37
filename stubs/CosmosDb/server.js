// Stand-in for Cosmos DB: @vercel/cosmosdb-server over plain http on 127.0.0.1 (port from the first argument),
// with the two answers DocumentDB.Core 2.11.6 needs of it: a query plan that leaves the whole query to this
// one-range server, and an account answer (GET /) that advertises http endpoints.
const { createHttpServer } = require("@vercel/cosmosdb-server");

const port = Number(process.argv[2] || 8081);
const server = createHttpServer();
const [handle] = server.listeners("request");
server.removeAllListeners("request");
server.on("request", (req, res) => {
  if (req.headers["x-ms-cosmos-is-query-plan-request"]) {
    req.resume();
    res.setHeader("content-type", "application/json");
    res.end(JSON.stringify({
      partitionedQueryExecutionInfoVersion: 2,
      queryInfo: { distinctType: "None", orderBy: [], orderByExpressions: [], aggregates: [], rewrittenQuery: "", hasSelectValue: false },
      queryRanges: [{ min: "", max: "FF", isMinInclusive: true, isMaxInclusive: false }],
    }));
    return;
  }
  if (req.method === "GET" && req.url === "/") {
    const end = res.end.bind(res);
    res.end = (body) => end(String(body).replace(/https:/g, "http:"));
  }
  handle(req, res);
});
server.listen(port, "127.0.0.1", () => console.log(`Cosmos DB stand-in at http://127.0.0.1:${port}/`));
