#!/usr/bin/env python3
"""Stand-in for the song server that the online search (Main.OnlineList) and the song download
(Option.SongUpdateOnline) ask. It answers on 127.0.0.1 at the port given; the program reaches it
through the http_proxy setting, so the URLs in the code stay as they are and the pages are told
apart by their path and query alone.

Usage: songserver.py PORT [SONG_FILE]   (SONG_FILE defaults to songs.txt beside this file)

The song file has one song a line, tab-separated:
kind(data|site)  added(yyyyMMddHHmmss)  tj  ky  title  singer  lyric  type  memo
A number may be empty; a memo's line breaks are written as //. The file is read at each request.
"""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

PAGE = 10
FIELDS = ('kind', 'date', 'tj', 'ky', 'title', 'singer', 'lyric', 'type', 'memo')


def load(path):
    songs = []
    with open(path, encoding='utf-8') as f:
        for line in f:
            line = line.rstrip('\r\n')
            if line and not line.startswith('#'):
                songs.append(dict(zip(FIELDS, line.split('\t'))))
    return songs


def paged(lines, page, head=None):
    """One page of lines, with 'end' after the last one."""
    out = lines[page * PAGE:(page + 1) * PAGE]
    if page == 0 and head is not None and lines:
        out = [head] + out
    if (page + 1) * PAGE >= len(lines):
        out.append('end')
    return out


def searchlist(songs, q):
    corp, other = ('tj', 'ky') if q.get('corp') == 'tj' else ('ky', 'tj')
    field = 'singer' if q.get('type') == 'singer' else 'title'
    txt = q.get('txt', '').replace(' ', '').lower()
    otype = q.get('otype', 'all')
    found = []
    for s in songs:
        value = s[field].replace(' ', '').lower()
        hit = txt in value if q.get('slike') == '%' else value.startswith(txt)
        if s[corp] and hit and otype in ('all', s['kind']):
            found.append(s)
    found.sort(key=lambda s: s['title'])
    lines = ['##'.join((s[corp], s['title'], s['singer'], s['lyric'], s['type'], s[other], s['memo'])) for s in found]
    return paged(lines, int(q.get('page', '0')))


def songupdate(songs, q):
    since = q.get('date', '')
    lines = []
    for s in songs:
        if s['date'] > since:
            for corp in ('tj', 'ky'):
                if s[corp]:
                    lines.append('`'.join((corp, s['title'], s['singer'], s[corp], s['type'], s['lyric'], '')))
    return paged(lines, int(q.get('page', '0')), str(len(lines)))


class Handler(BaseHTTPRequestHandler):
    def answer(self):
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        if '/searchlist/' in url.path:
            lines = searchlist(load(self.server.path), q)
        elif '/songupdate/' in url.path:
            lines = songupdate(load(self.server.path), q)
        else:
            self.send_error(404)
            return
        body = ('\n'.join(lines) + '\n').encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    do_GET = do_POST = answer

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    port = int(sys.argv[1])
    path = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'songs.txt')
    server = ThreadingHTTPServer(('127.0.0.1', port), Handler)
    server.path = path
    server.serve_forever()
