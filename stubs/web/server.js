// Stand-in for the web sites that the program reads (Google search and Images, YouTube, the rating
// sites, cinemasgaumontpathe.com) and for the Facebook Graph API, none of which can be reached
// from these machines. Chrome uses it as its proxy: plain http requests come in absolute form, and
// https ones through CONNECT, answered over TLS with a certificate made at start (Chrome runs with
// --ignore-certificate-errors). The program's own HTTP calls come directly, as
// http://127.0.0.1:<port>/<host>/<path>. Requests are routed by host, one module of sites/ a site;
// each renders its pages from the JSON data file given at start. Images are generated at the size
// their address names: /images/<name>-<width>x<height>.png, on any host.
//
//   node server.js [--port 8090] --data file.json
"use strict";
const fs = require("fs");
const http = require("http");
const os = require("os");
const path = require("path");
const tls = require("tls");
const zlib = require("zlib");
const { execFileSync } = require("child_process");

function option(name, fallback) {
  const index = process.argv.indexOf(name);
  return index > 0 ? process.argv[index + 1] : fallback;
}

const port = Number(option("--port", 8090));
const data = JSON.parse(fs.readFileSync(option("--data"), "utf8"));
const context = { data, self: `http://127.0.0.1:${port}` };

const sites = new Map();
for (const file of fs.readdirSync(path.join(__dirname, "sites"))) {
  const site = require(path.join(__dirname, "sites", file));
  for (const host of site.hosts) sites.set(host, site);
}

// A PNG of one colour, of the size asked for.
function png(width, height, seed) {
  const crcTable = (chunkType, body) => {
    const chunk = Buffer.concat([Buffer.from(chunkType), body]);
    const length = Buffer.alloc(4);
    length.writeUInt32BE(body.length);
    const crc = Buffer.alloc(4);
    crc.writeUInt32BE(zlib.crc32(chunk) >>> 0);
    return Buffer.concat([length, chunk, crc]);
  };
  const head = Buffer.alloc(13);
  head.writeUInt32BE(width, 0);
  head.writeUInt32BE(height, 4);
  head[8] = 8;
  head[9] = 2;
  const row = Buffer.alloc(1 + width * 3);
  for (let x = 0; x < width; x++) row.set([seed % 256, (seed * 7) % 256, (seed * 13) % 256], 1 + x * 3);
  const raw = Buffer.concat(Array.from({ length: height }, () => row));
  return Buffer.concat([
    Buffer.from([0x89, 0x50, 0x4e, 0x47, 0x0d, 0x0a, 0x1a, 0x0a]),
    crcTable("IHDR", head),
    crcTable("IDAT", zlib.deflateSync(raw)),
    crcTable("IEND", Buffer.alloc(0)),
  ]);
}

function respond(response, status, type, body, headers) {
  response.writeHead(status, { "Content-Type": type, "Cache-Control": "no-store", ...headers });
  response.end(body);
}

function handle(request, response, secure) {
  let url;
  if (/^https?:\/\//.test(request.url)) url = new URL(request.url);
  else if (secure) url = new URL(`https://${request.headers.host}${request.url}`);
  else if (request.url.startsWith("/images/")) url = new URL(`${context.self}${request.url}`);
  else {
    const [, host, rest] = request.url.match(/^\/([^/?]*)(.*)$/);
    url = new URL(`http://${host}${rest || "/"}`);
  }
  const image = url.pathname.match(/\/images\/([\w-]+)-(\d+)x(\d+)\.png$/);
  if (image) {
    const seed = [...image[1]].reduce((sum, c) => sum + c.charCodeAt(0), 0);
    return respond(response, 200, "image/png", png(Number(image[2]), Number(image[3]), seed));
  }
  const site = sites.get(url.hostname);
  const page = site && site.handle(url, context, request);
  if (!page) return respond(response, 404, "text/html; charset=utf-8", "<html><body>Not found</body></html>");
  respond(response, page.status || 200, page.type || "text/html; charset=utf-8", page.body, page.headers);
}

const certificateFolder = fs.mkdtempSync(path.join(os.tmpdir(), "web-stand-in-"));
execFileSync("openssl", ["req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "30", "-subj", "/CN=web stand-in",
  "-keyout", path.join(certificateFolder, "key.pem"), "-out", path.join(certificateFolder, "cert.pem")], { stdio: "ignore" });
const key = fs.readFileSync(path.join(certificateFolder, "key.pem"));
const cert = fs.readFileSync(path.join(certificateFolder, "cert.pem"));

const secureServer = http.createServer((request, response) => handle(request, response, true));
const server = http.createServer((request, response) => handle(request, response, false));
server.on("connect", (request, socket, head) => {
  if (head.length) socket.unshift(head);
  socket.write("HTTP/1.1 200 Connection Established\r\n\r\n");
  const secureSocket = new tls.TLSSocket(socket, { isServer: true, key, cert });
  secureSocket.on("error", () => socket.destroy());
  secureServer.emit("connection", secureSocket);
});
server.listen(port, "127.0.0.1", () => console.log(`web stand-in listening on 127.0.0.1:${port}`));
