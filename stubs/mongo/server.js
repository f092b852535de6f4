// Stand-in for the MongoDB server of the movie database, which can't be had on these machines.
// It speaks the MongoDB wire protocol (OP_QUERY for the first hello, OP_MSG for the rest) on
// 127.0.0.1 and keeps the databases in memory; query, sort, projection, aggregation and update work
// is handed to the npm packages bson and mingo.
//
//   node server.js [--port 27017] [--db evrifen] [--data file.json]
//
// The data file maps collection names to arrays of documents in extended JSON
// ({"$oid": ...}, {"$date": ...}, or {"$daysFromToday": n}); they are loaded into the database of
// --db.
"use strict";
const fs = require("fs");
const net = require("net");
const { serialize, deserialize, EJSON, Long, ObjectId } = require("bson");
const mingo = require("mingo");
require("mingo/init/system");
const { updateObject } = require("mingo/updater");

const OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;

function option(name, fallback) {
  const index = process.argv.indexOf(name);
  return index > 0 ? process.argv[index + 1] : fallback;
}

const databases = new Map();
function collection(db, name) {
  if (!databases.has(db)) databases.set(db, new Map());
  const collections = databases.get(db);
  if (!collections.has(name)) collections.set(name, []);
  return collections.get(name);
}

function isOperatorUpdate(update) {
  return Object.keys(update).some((key) => key.startsWith("$"));
}

function applyUpdate(document, update) {
  for (const [operator, fields] of Object.entries(update)) updateObject(document, { [operator]: fields });
}

function cursor(db, name, documents) {
  return { cursor: { firstBatch: documents, id: Long.fromNumber(0), ns: `${db}.${name}` }, ok: 1 };
}

const commands = {
  hello: () => ({
    ismaster: true, isWritablePrimary: true, helloOk: true, maxBsonObjectSize: 16777216,
    maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000, localTime: new Date(),
    logicalSessionTimeoutMinutes: 30, connectionId: 1, minWireVersion: 0, maxWireVersion: 17,
    readOnly: false, ok: 1,
  }),
  ping: () => ({ ok: 1 }),
  buildinfo: () => ({ version: "6.0.0", versionArray: [6, 0, 0, 0], ok: 1 }),
  endsessions: () => ({ ok: 1 }),
  killcursors: (command) => ({ cursorsKilled: command.cursors || [], ok: 1 }),
  getmore: (command, db) => ({ cursor: { nextBatch: [], id: Long.fromNumber(0), ns: `${db}.${command.collection}` }, ok: 1 }),
  drop: (command, db) => {
    databases.get(db)?.delete(command.drop);
    return { ok: 1 };
  },
  insert: (command, db) => {
    const documents = collection(db, command.insert);
    for (const document of command.documents) {
      if (document._id === undefined) document._id = new ObjectId();
      documents.push(document);
    }
    return { n: command.documents.length, ok: 1 };
  },
  find: (command, db) => {
    let found = mingo.find(collection(db, command.find), command.filter || {}, command.projection);
    if (command.sort) found = found.sort(command.sort);
    if (command.skip) found = found.skip(command.skip);
    if (command.limit) found = found.limit(Math.abs(command.limit));
    return cursor(db, command.find, found.all());
  },
  aggregate: (command, db) =>
    cursor(db, command.aggregate, new mingo.Aggregator(command.pipeline).run(collection(db, command.aggregate))),
  count: (command, db) => ({ n: mingo.find(collection(db, command.count), command.query || {}).count(), ok: 1 }),
  update: (command, db) => {
    const documents = collection(db, command.update);
    const result = { n: 0, nModified: 0, ok: 1 };
    command.updates.forEach((statement, index) => {
      const matches = mingo.find(documents, statement.q || {}).all();
      const targets = statement.multi ? matches : matches.slice(0, 1);
      for (const target of targets) {
        if (isOperatorUpdate(statement.u)) applyUpdate(target, statement.u);
        else documents[documents.indexOf(target)] = { _id: target._id, ...statement.u };
        result.n++;
        result.nModified++;
      }
      if (!targets.length && statement.upsert) {
        let document = isOperatorUpdate(statement.u) ? {} : { ...statement.u };
        if (isOperatorUpdate(statement.u)) {
          for (const [key, value] of Object.entries(statement.q || {})) if (!key.startsWith("$")) document[key] = value;
          applyUpdate(document, statement.u);
        }
        if (document._id === undefined) document = { _id: statement.q?._id ?? new ObjectId(), ...document };
        documents.push(document);
        result.n++;
        (result.upserted = result.upserted || []).push({ index, _id: document._id });
      }
    });
    return result;
  },
  delete: (command, db) => {
    const documents = collection(db, command.delete);
    let n = 0;
    for (const statement of command.deletes) {
      const matches = mingo.find(documents, statement.q || {}).all();
      for (const target of statement.limit === 1 ? matches.slice(0, 1) : matches) {
        documents.splice(documents.indexOf(target), 1);
        n++;
      }
    }
    return { n, ok: 1 };
  },
};
commands.ismaster = commands.hello;

function run(command) {
  const name = Object.keys(command)[0];
  const handler = commands[name.toLowerCase()];
  if (!handler) return { ok: 0, errmsg: `no such command: '${name}'`, code: 59, codeName: "CommandNotFound" };
  try {
    return handler(command, command.$db || "admin");
  } catch (error) {
    return { ok: 0, errmsg: String(error.message || error), code: 2, codeName: "BadValue" };
  }
}

function header(length, requestId, responseTo, opCode) {
  const buffer = Buffer.alloc(16);
  buffer.writeInt32LE(length, 0);
  buffer.writeInt32LE(requestId, 4);
  buffer.writeInt32LE(responseTo, 8);
  buffer.writeInt32LE(opCode, 12);
  return buffer;
}

let nextRequestId = 1;
function answer(message) {
  const requestId = message.readInt32LE(4);
  const opCode = message.readInt32LE(12);
  if (opCode === OP_QUERY) {
    let offset = 20;
    const nameEnd = message.indexOf(0, offset);
    const namespace = message.toString("utf8", offset, nameEnd);
    offset = nameEnd + 9;
    const query = deserialize(message.subarray(offset, offset + message.readInt32LE(offset)));
    const command = query.$query || query;
    command.$db = namespace.split(".")[0];
    const reply = serialize(run(command));
    const body = Buffer.alloc(20);
    body.writeInt32LE(1, 16);
    return Buffer.concat([header(16 + 20 + reply.length, nextRequestId++, requestId, OP_REPLY), body, reply]);
  }
  if (opCode === OP_MSG) {
    const flags = message.readUInt32LE(16);
    const end = message.length - (flags & 1 ? 4 : 0);
    let offset = 20, command = null;
    while (offset < end) {
      const kind = message[offset++];
      if (kind === 0) {
        const size = message.readInt32LE(offset);
        command = deserialize(message.subarray(offset, offset + size));
        offset += size;
      } else {
        const size = message.readInt32LE(offset);
        const sectionEnd = offset + size;
        const nameEnd = message.indexOf(0, offset + 4);
        const identifier = message.toString("utf8", offset + 4, nameEnd);
        const documents = [];
        for (let position = nameEnd + 1; position < sectionEnd; position += message.readInt32LE(position)) {
          documents.push(deserialize(message.subarray(position, position + message.readInt32LE(position))));
        }
        (command[identifier] = command[identifier] || []).push(...documents);
        offset = sectionEnd;
      }
    }
    const reply = serialize(run(command));
    const body = Buffer.alloc(5);
    return Buffer.concat([header(16 + 5 + reply.length, nextRequestId++, requestId, OP_MSG), body, reply]);
  }
  return null;
}

// {"$daysFromToday": n} is today, 00:00 UTC, plus n days.
function load(file, db) {
  const today = new Date(new Date().toISOString().slice(0, 10));
  const json = JSON.parse(fs.readFileSync(file, "utf8"), (key, value) =>
    value && typeof value === "object" && "$daysFromToday" in value
      ? { $date: new Date(today.getTime() + value.$daysFromToday * 86400000).toISOString() }
      : value);
  const data = EJSON.deserialize(json, { relaxed: true });
  for (const [name, documents] of Object.entries(data)) {
    for (const document of documents) {
      if (document._id === undefined) document._id = new ObjectId();
      collection(db, name).push(document);
    }
  }
}

const port = Number(option("--port", 27017));
const dataFile = option("--data");
if (dataFile) load(dataFile, option("--db", "evrifen"));

net.createServer((socket) => {
  let pending = Buffer.alloc(0);
  socket.on("data", (chunk) => {
    pending = Buffer.concat([pending, chunk]);
    while (pending.length >= 4 && pending.length >= pending.readInt32LE(0)) {
      const length = pending.readInt32LE(0);
      const reply = answer(pending.subarray(0, length));
      pending = pending.subarray(length);
      if (reply) socket.write(reply);
    }
  });
  socket.on("error", () => socket.destroy());
}).listen(port, "127.0.0.1", () => console.log(`mongo stand-in listening on 127.0.0.1:${port}`));
