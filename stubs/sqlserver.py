# Stand-in for SQL Server, not part of the product: speaks just enough TDS for Mono's SqlClient
# (prelogin, login, RPC of a stored procedure) on 127.0.0.1:1433 and runs the procedures of a
# schema file on SQLite.  Usage: python3 stubs/sqlserver.py src/schema.sql [rows.db]
import os, re, socket, sqlite3, struct, sys, threading

path = sys.argv[2] if len(sys.argv) > 2 else ":memory:"
new = path == ":memory:" or not os.path.exists(path)
db = sqlite3.connect(path, check_same_thread=False, isolation_level=None)
lock = threading.Lock()
procs = {}
for part in re.split(r"(?im)^\s*GO\s*$", open(sys.argv[1]).read()):
    proc = re.match(r"\s*CREATE\s+PROCEDURE\s+(\w+).*?\bAS\b(.*)", part, re.S | re.I)
    if proc:
        procs[proc.group(1)] = proc.group(2)
    elif new and part.strip():
        db.execute(part)

def utf16(text):
    return text.encode("utf-16-le")

def done(token, status, count=0):
    return struct.pack("<BHHQ", token, status, 0, count)

PRELOGIN = bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2])
# collation, login acknowledgement, done
ACK = b"\x01\x74\x00\x00\x04\x04" + utf16("stub") + b"\x0f\x00\x00\x00"
LOGIN = (b"\xe3\x08\x00\x07\x05\x09\x04\xd0\x00\x34\x00"
         + b"\xad" + struct.pack("<H", len(ACK)) + ACK + done(0xFD, 0))

def recv(conn, n):
    data = b""
    while len(data) < n:
        chunk = conn.recv(n - len(data))
        if not chunk:
            raise EOFError
        data += chunk
    return data

def read(conn):
    data = b""
    while True:
        kind, status, length = struct.unpack(">BBH", recv(conn, 8)[:4])
        data += recv(conn, length - 8)
        if status & 1:
            return kind, data

def call(data):
    pos = struct.unpack_from("<I", data)[0]  # past ALL_HEADERS
    n = struct.unpack_from("<H", data, pos)[0]
    name = data[pos + 2:pos + 2 + 2 * n].decode("utf-16-le")
    pos += 4 + 2 * n
    args = {}
    while pos < len(data):
        n = data[pos]
        key = data[pos + 1:pos + 1 + 2 * n].decode("utf-16-le").lstrip("@")
        pos += 1 + 2 * n + 9  # status, type, max length, collation
        size = struct.unpack_from("<H", data, pos)[0]
        args[key] = None if size == 0xFFFF else data[pos + 2:pos + 2 + size].decode("utf-16-le")
        pos += 2 + (0 if size == 0xFFFF else size)
    try:
        if name not in procs:
            raise LookupError("Could not find stored procedure '%s'." % name)
        with lock:
            return done(0xFE, 0x10, db.execute(procs[name], args).rowcount)
    except Exception as e:
        error = (struct.pack("<IBBH", 50000, 1, 16, len(str(e))) + utf16(str(e))
                 + b"\x00" + bytes([len(name)]) + utf16(name) + struct.pack("<I", 1))
        return b"\xaa" + struct.pack("<H", len(error)) + error + done(0xFE, 2)

def serve(conn):
    with conn:
        try:
            while True:
                kind, data = read(conn)
                body = {0x12: PRELOGIN, 0x10: LOGIN}.get(kind) or (call(data) if kind == 3 else done(0xFD, 0))
                conn.sendall(struct.pack(">BBHHBB", 4, 1, len(body) + 8, 0, 1, 0) + body)
        except (EOFError, OSError):
            pass

server = socket.create_server(("127.0.0.1", 1433))
while True:
    threading.Thread(target=serve, args=(server.accept()[0],), daemon=True).start()
