"""Stand-in for the cloud service that the calrivio services call (tokens, users,
domain_empresas, produtos). Serves the records of data.json beside it, on 127.0.0.1 at the
port given on the command line: python3 server.py PORT
"""
import json
import os
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data.json'), encoding='utf-8') as f:
    DATA = json.load(f)
TOKENS = {}  # token id -> user


def public(record, hidden=('password', 'username')):
    return {k: v for k, v in record.items() if k not in hidden}


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body=None):
        data = json.dumps(body if body is not None else {}).encode()
        self.send_response(status)
        self.send_header('Content-Type', 'application/json')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        if urlparse(self.path).path != '/tokens':
            return self.reply(404)
        try:
            login = json.loads(self.rfile.read(int(self.headers.get('Content-Length', 0))))
        except ValueError:
            return self.reply(400)
        domain = next((d for d in DATA['domains'] if d['name'] == login.get('domain_name')), None)
        user = domain and next((u for u in DATA['users'] if u['domain_id'] == domain['id']
                                and u['username'] == login.get('username')
                                and u['password'] == login.get('password')), None)
        if not user:
            return self.reply(401, {'error': 'invalid login'})
        token = uuid.uuid4().hex
        TOKENS[token] = user
        self.reply(200, {'token': {'id': token, 'user_id': user['id']}})

    def do_GET(self):
        url = urlparse(self.path)
        parts = url.path.strip('/').split('/')
        if self.headers.get('token') not in TOKENS:
            return self.reply(401, {'error': 'invalid token'})
        if parts == ['produtos']:
            domain_id = parse_qs(url.query).get('domain_id', [None])[0]
            produtos = [public(p, ('domain_id',)) for p in DATA['produtos']
                        if domain_id is None or p['domain_id'] == domain_id]
            return self.reply(200, {'produtos': produtos})
        if len(parts) == 2 and parts[0] in ('users', 'domain_empresas'):
            record = next((r for r in DATA[parts[0]] if r['id'] == parts[1]), None)
            if record is None:
                return self.reply(404, {'error': 'not found'})
            return self.reply(200, {parts[0][:-1]: public(record)})
        self.reply(404)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
