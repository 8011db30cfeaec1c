// Stand-in for the Almemex server, which can't be had: a Socket.IO server on loopback that logs every event it
// receives, one JSON line each, with the meshes of a mesh bundle decoded into vertex and face counts.
// Usage: node server.js [port] [host]   (or PORT=... HOST=...; by default 8080 on 127.0.0.1).
// It prints "listening <port>" once ready.
const http = require('http');
const server = http.createServer();
const io = require('socket.io')(server);

// Decodes one mesh as Send Mesh packs it: vertex count, xyz floats, face count, then per face its size and indices.
function decodeMesh(base64) {
  const b = Buffer.from(base64, 'base64');
  let o = 0;
  const vertices = b.readInt32LE(o); o += 4 + vertices * 12;
  const faces = b.readInt32LE(o); o += 4;
  let quads = 0;
  for (let i = 0; i < faces; i++) {
    const n = b.readInt32LE(o); o += 4 + n * 4;
    if (n === 4) quads++;
  }
  return { vertices, faces, quads };
}

io.on('connection', (socket) => {
  console.log(JSON.stringify({ event: 'connection' }));
  socket.on('disconnect', (reason) => console.log(JSON.stringify({ event: 'disconnect', reason })));
  socket.use(([event, payload], next) => {
    const entry = { event, payload };
    try {
      const bundle = typeof payload === 'string' ? JSON.parse(payload) : payload;
      if (bundle && Array.isArray(bundle.meshes)) entry.meshes = bundle.meshes.map(decodeMesh);
    } catch (e) { entry.error = String(e); }
    console.log(JSON.stringify(entry));
    next();
  });
});

const port = Number(process.argv[2] || process.env.PORT || 8080);
server.listen(port, process.argv[3] || process.env.HOST || '127.0.0.1', () => console.log('listening ' + server.address().port));
