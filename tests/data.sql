INSERT INTO Users (Id, UserName, Passward) VALUES (1, 'seller', 'seller-pass');
INSERT INTO Ads (Category, Title, Description, Price, Image, Uid) VALUES
    ('Bikes', 'Red mountain bike', 'A red bike with new tyres', '250', '/img/LogoVelrora.jpg', 1),
    ('Books', 'Cookery book set', 'Three cookery books, like new', '40', '/img/LogoVelrora.jpg', 1);
