namespace StubServer { }
