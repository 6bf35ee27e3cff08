#!/usr/bin/python3
"""Stand-in for the DorsaNo SFTP server: a real SFTP server (Debian's python3-asyncssh) on
127.0.0.1 with one user name and password, its files in a local folder.

Usage: /usr/bin/python3 stubs/sftp_server.py ROOT USER PASSWORD [PORT]
It creates the SinglePage, Scheidingsvel and Scheidingscode folders in ROOT, the folders the
program uploads into. PORT is 2022 when not given, the program's default.
"""
import asyncio
import os
import sys

import asyncssh

root, user, password = sys.argv[1:4]
port = int(sys.argv[4]) if len(sys.argv) > 4 else 2022


class Server(asyncssh.SSHServer):
    def begin_auth(self, username):
        return True

    def password_auth_supported(self):
        return True

    def validate_password(self, username, given):
        return username == user and given == password


class Sftp(asyncssh.SFTPServer):
    def __init__(self, chan):
        super().__init__(chan, chroot=root)


async def main():
    for folder in ("SinglePage", "Scheidingsvel", "Scheidingscode"):
        os.makedirs(os.path.join(root, folder), exist_ok=True)
    await asyncssh.listen("127.0.0.1", port, server_factory=Server, sftp_factory=Sftp, allow_scp=False,
                          server_host_keys=[asyncssh.generate_private_key("ssh-ed25519")], reuse_address=True)
    print(f"SFTP stand-in on 127.0.0.1:{port}, files in {root}", flush=True)
    await asyncio.Future()


asyncio.run(main())
